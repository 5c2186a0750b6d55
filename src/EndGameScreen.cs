/*
 * Shows the whole run's total time and goons. The title scales in, then the result objects are
 * revealed one by one, and after that Return, Space or left click goes back to the title screen.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class EndGameScreen : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI _timeValueText;

    [SerializeField]
    private TextMeshProUGUI _goonValueText;

    [SerializeField]
    private EffectSoundBank _startSound;

    [SerializeField]
    private EffectSoundBank _appearSound;

    [SerializeField]
    private GameObject[] _appearObjects;

    [SerializeField]
    private float _appearDelay;

    [SerializeField]
    private float _appearInterval;

    [SerializeField]
    private Transform _title;

    [SerializeField]
    private float _titleAppearDuration;

    [SerializeField]
    private EasingType _titleCurve;

    private bool _canContinue;

    private void Start() {
        _startSound.Play()?.SetPersistant();
        _timeValueText.text = GameManager.GetTotalTimeText();
        _goonValueText.text = GameManager.TotalGoons + "/" + GameManager.TotalMaxGoons;

        // Hidden up front so AppearRoutine can reveal them in array order.
        for (int i = 0; i < _appearObjects.Length; i++) {
            _appearObjects[i].gameObject.SetActive(false);
        }

        StartCoroutine(AppearRoutine());
    }

    private void Update() {
        if (_canContinue) {
            // Input is ignored until AppearRoutine has revealed everything and set _canContinue.
            if (Keyboard.GetKeyDown(KeyCode.Return) || Keyboard.GetKeyDown(KeyCode.Space) || Mouse.GetButtonDown(Mouse.Button.Left)) {
                _startSound.Play()?.SetPersistant();
                GameManager.LoadTitleScreen();
            }
        }
    }

    private IEnumerator AppearRoutine() {
        _title.localScale = Vector3.zero;

        float timer = 0f;
        while (timer < _titleAppearDuration) {
            // The fraction is timer over duration, so with a 0.5 s duration a frame at 0.25 s
            // eases at 0.5.
            _title.localScale = Easing.Ease(Vector3.zero, Vector3.one, timer / _titleAppearDuration, _titleCurve);
            timer += Time.deltaTime;
            yield return null;
        }

        // The loop exits before the fraction reaches one, so full scale is set here; a zero
        // duration skips straight to this line.
        _title.localScale = Vector3.one;

        yield return new WaitForSeconds(_appearDelay);

        for (int i = 0; i < _appearObjects.Length; i++) {
            // Each reveal waits first, so with a delay of 1, an interval of 0.5 and three objects,
            // the last shows 2.5 s after the title.
            yield return new WaitForSeconds(_appearInterval);
            _appearObjects[i].gameObject.SetActive(true);
            _appearSound.Play();
        }

        _canContinue = true;
    }
}
