/*
 * Runs the title screen. It pushes stored volume settings into the mixer in decibels, hides the
 * cursor and reveals a pulsing prompt after five seconds. Return, Space or a left click starts the
 * first level, and Escape quits.
 */
using UnityEngine;
using UnityEngine.Audio;
using TMPro;

public class TitleScreen : MonoBehaviour
{
    [SerializeField] private TMP_Text _clickPrmopt;
    [SerializeField] private EffectSoundBank _gameStartSound;
    [SerializeField] private AudioMixer _mixer;

    private float _promptTimer = 5.0f;

    private void Start()
    {
        _clickPrmopt.gameObject.SetActive(false);
        _mixer.SetFloat("SFXVolume", MathUtils.LinearToDecibel(GameSettings.SFXVolume));
        _mixer.SetFloat("MusicVolume", MathUtils.LinearToDecibel(GameSettings.MusicVolume));
        Cursor.visible = false;
    }

    private void Update()
    {
        _promptTimer -= Time.deltaTime;
        if (_promptTimer < 0.0)
        {
            _clickPrmopt.gameObject.SetActive(true);
        }
        // The alpha pulses every frame, even while the prompt is hidden.
        _clickPrmopt.alpha = MathUtils.NormalizedSin(Time.time * 1f);

        // Check for Return, Space or a left mouse click
        if (Keyboard.GetKeyDown(KeyCode.Return) || Keyboard.GetKeyDown(KeyCode.Space) || Mouse.GetButtonDown(Mouse.Button.Left))
        {
            // The start sound is marked persistent only when Play returns an instance.
            _gameStartSound.Play()?.SetPersistant(true);
            // Load the first level in the game
            GameManager.LoadFirstLevel();
        }

        // Allow for a quick quit as well
        if (Keyboard.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
