/*
 * Shows one level's results: level number, level time and goons killed out of the maximum. The
 * title scales in and the result objects are revealed one by one, after which Return, Space or
 * left click loads the next level.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class LevelEndScreen : MonoBehaviour {

    [SerializeField]
    private TextMeshProUGUI _levelText;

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
        // LevelIndex is zero-based, so index 0 shows LEVEL 1.
        _levelText.text = "LEVEL " + (GameManager.LevelIndex + 1);
        _timeValueText.text = GameManager.GetLevelTimeText();
        _goonValueText.text = GameManager.GoonsKilled + "/" + GameManager.MaxGoons;

        for (int i = 0; i < _appearObjects.Length; i++) {
            _appearObjects[i].gameObject.SetActive(false);
        }

        StartCoroutine(AppearRoutine());
    }

    private void Update() {
        if (_canContinue) {
            // Ignored until AppearRoutine sets _canContinue; the start sound doubles as the
            // confirm sound.
            if (Keyboard.GetKeyDown(KeyCode.Return) || Keyboard.GetKeyDown(KeyCode.Space) || Mouse.GetButtonDown(Mouse.Button.Left)) {
                _startSound.Play()?.SetPersistant();
                GameManager.LoadNextLevel();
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

        // The loop exits before the fraction reaches one, so full scale is set explicitly; a zero
        // duration skips straight here.
        _title.localScale = Vector3.one;

        yield return new WaitForSeconds(_appearDelay);

        for (int i = 0; i < _appearObjects.Length; i++) {
            // Each reveal waits first, so a delay of 1, an interval of 0.5 and three objects put
            // the last one 2.5 s after the title.
            yield return new WaitForSeconds(_appearInterval);
            _appearObjects[i].gameObject.SetActive(true);
            _appearSound.Play();
        }

        _canContinue = true;
    }
}
