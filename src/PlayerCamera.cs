/*
 * Blends three post-process volumes, indexed by PostProcessMode, toward the one for the current
 * state. Awake snaps the volume for the starting mode (Gameplay, the default) to full weight and
 * the rest to zero. Update picks Paused while the pause menu shows, otherwise Gameplay or Dead
 * from the local player's health.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PlayerCamera : MonoBehaviour
{
    public enum PostProcessMode
    {
        Gameplay,
        Paused,
        Dead,
    }

    [SerializeField]
    private Camera _mainCamera;

    [SerializeField]
    private Camera _diegeticCamera;

    /// <summary>
    /// Each entry is read at (int)PostProcessMode, so element 0 is Gameplay, 1 Paused and 2 Dead.
    /// </summary>
    [SerializeField, EnumIndexed(typeof(PostProcessMode))]
    private PostProcessVolume[] _postProcessVolumes;

    private Camera[] _cameras;

    private Player _player;
    private CameraShake _shake;
    private BloodCamera _blood;

    private PostProcessMode _currentPostProcess;

    public CameraShake CameraShake => _shake;
    public BloodCamera Blood => _blood;
    public Camera MainCamera => _mainCamera;
    public Camera DiegeticCamera => _diegeticCamera;

    void Awake()
    {
        _shake = GetComponentInChildren<CameraShake>();
        _player = GetComponentInParent<Player>();
        _cameras = GetComponentsInChildren<Camera>();
        _blood = GetComponentInChildren<BloodCamera>();

        for (int i = 0; i < _postProcessVolumes.Length; i++)
        {
            _postProcessVolumes[i].weight = i == (int)_currentPostProcess ? 1f : 0f;
        }
    }

    void Update()
    {
        if (SingletonBehaviour<PauseMenu>.Instance.IsShowing)
        {
            _currentPostProcess = PostProcessMode.Paused;
        }
        else
        {
            // Reads the local player through PlayerManager, not the cached _player.
            _currentPostProcess = PlayerManager.LocalPlayer.Health.IsAlive ? PostProcessMode.Gameplay : PostProcessMode.Dead;
        }

        for (int i = 0; i < _postProcessVolumes.Length; i++)
        {
            // Weights change by 5 per second and are clamped to [0,1], so a full switch takes 0.2
            // s; at 60 fps each frame moves about 0.083.
            _postProcessVolumes[i].weight = Mathf.Clamp01(_postProcessVolumes[i].weight + Time.deltaTime * (i == (int)_currentPostProcess ? 5f : -5f));
        }
    }
}
