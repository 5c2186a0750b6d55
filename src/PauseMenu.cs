/*
 * A pause menu singleton. Sliders and the invert toggle write straight into GameSettings. Restart
 * reloads the active scene and quit loads the title screen, each after a click sound. Showing the
 * menu fades its post-process volume in; hiding it resets the volume, and disabling calls
 * PlayerPrefs.Save.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : SingletonBehaviour<PauseMenu> {

    public bool IsShowing => gameObject.activeInHierarchy;

    [SerializeField]
    private Slider _sfxVolumeSlider = default;

    [SerializeField]
    private Slider _musicVolumeSlider = default;

    [SerializeField]
    private Slider _mouseSensitivitySlider = default;

    [SerializeField]
    private Button _invertMouseToggle = default;

    [SerializeField]
    private TextMeshProUGUI _invertMouseToggleText = default;

    [SerializeField]
    private Button _restartButton = default;

    [SerializeField]
    private Button _quitButton = default;

    [SerializeField]
    private EffectSoundBank _clickSound = default;

    private PostProcessVolume _postProcessVolume;

    protected override void Awake() {
        base.Awake();

        _sfxVolumeSlider.onValueChanged.AddListener((float value) => GameSettings.SFXVolume = value);
        _musicVolumeSlider.onValueChanged.AddListener((float value) => GameSettings.MusicVolume = value);
        _mouseSensitivitySlider.onValueChanged.AddListener((float value) => GameSettings.MouseSensitivity = value);
        _invertMouseToggle.onClick.AddListener(() => {
            _clickSound.Play()?.SetPersistant();
            GameSettings.InvertMouse = !GameSettings.InvertMouse;
        });

        _restartButton.onClick.AddListener(() => {
            _clickSound.Play()?.SetPersistant();
            // Reloads the current scene by name.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        });

        _quitButton.onClick.AddListener(() => {
            _clickSound.Play()?.SetPersistant();
            GameManager.LoadTitleScreen();
        });

        // Looked up before Hide, which writes its weight; the menu then starts hidden.
        _postProcessVolume = GetComponentInChildren<PostProcessVolume>();
        Hide();
    }

    private void Update() {
        // Rises 5 per second, so it reaches full weight 0.2 s after showing, since Hide left it at
        // 0.
        _postProcessVolume.weight = Mathf.Clamp01(_postProcessVolume.weight + Time.deltaTime * 5.0f);
        // Refreshed every frame so the label follows InvertMouse after each click.
        _invertMouseToggleText.text = GameSettings.InvertMouse ? "INVERT MOUSE: ON" : "INVERT MOUSE: OFF";
    }

    public void Show() => gameObject.SetActive(true);
    public void Hide() {
        gameObject.SetActive(false);
        _postProcessVolume.weight = 0.0f;
    }

    private void OnDisable() {
        PlayerPrefs.Save();
    }

    private void OnEnable() {
        // Sliders are reloaded from GameSettings on each show. A changed value fires
        // onValueChanged, which writes that same value back.
        _sfxVolumeSlider.value = GameSettings.SFXVolume;
        _musicVolumeSlider.value = GameSettings.MusicVolume;
        _mouseSensitivitySlider.value = GameSettings.MouseSensitivity;
    }
}
