/*
 * Pulses its child TextMeshPro text between its starting colour and _pulseColour, blending in HCL
 * space by MathUtils.NormalizedSin of time times _puslseSpeed.
 */
using TMPro;
using UnityEngine;

public class TextPulse : MonoBehaviour {

    [SerializeField]
    private Color _pulseColour;

    [SerializeField]
    private float _puslseSpeed;

    private Color _startColour;
    private TextMeshProUGUI _text;

    private void Start() {
        _text = GetComponentInChildren<TextMeshProUGUI>();
        _startColour = _text.color;
    }

    private void Update() {
        _text.color = HCLColour.Lerp(_startColour, _pulseColour, MathUtils.NormalizedSin(Time.time * _puslseSpeed)).ToRGB();
    }
}
