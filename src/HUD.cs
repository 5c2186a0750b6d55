/*
 * Drives two overlays each frame. One is a damage tint set by ShowDamageIndicator that fades only
 * once the local player's health is full again. The other is a black fade at the larger of
 * SetFadeLevel's value and a start-up fade-in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HUD : SingletonBehaviour<HUD> {

    [SerializeField]
    private Image _damageOverlay;

    [SerializeField]
    private Image _fadeOverlay;

    private float _damageOverlayAlpha;
    private float _fadeLevel;

    private void Start() {
        StartCoroutine(FadeFromBlackRoutine());
    }

    private IEnumerator FadeFromBlackRoutine() {
        yield return null;
        var timer = 0.5f;
        // The field also starts at 1, so the screen stays black through the skipped first frame,
        // then falls linearly to 0 over 0.5 s.
        _fadeRoutineLevel = 1f;

        while (timer > 0f) {
            timer -= Time.deltaTime;
            _fadeRoutineLevel = (timer / 0.5f);
            yield return null;
        }

        _fadeRoutineLevel = 0f;
    }

    private float _fadeRoutineLevel = 1f;

    public void Show() => gameObject.SetActive(true);
    public void Hide() => gameObject.SetActive(false);

    private void Update() {
        if (PlayerManager.LocalPlayer.Health.Proportion >= 1f) {
            // At 0.5 per second, the 0.5 alpha from ShowDamageIndicator clears in one second.
            _damageOverlayAlpha = Mathf.Max(0f, _damageOverlayAlpha - (Time.deltaTime * 0.5f));
        }
        _damageOverlay.color = _damageOverlay.color.WithAlpha(_damageOverlayAlpha);

        _fadeOverlay.color = _fadeOverlay.color.WithAlpha(Mathf.Max(_fadeLevel, _fadeRoutineLevel));
    }

    public void SetFadeLevel(float value) => _fadeLevel = value;
    public void ShowDamageIndicator() {
        _damageOverlayAlpha = 0.5f;
        PlayerManager.LocalPlayer.Camera.CameraShake.AddShake(0.75f, 0.5f);
        PlayerManager.LocalPlayer.Camera.CameraShake.AddShake(0.3f, 1f);
    }
}
