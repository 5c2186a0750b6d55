using UnityEngine;

/// <summary>
/// Clips for collisions. Impacts weaker than the minimum magnitude are silent; stronger ones grow
/// louder until the maximum magnitude, where they play at full volume.
/// </summary>
[CreateAssetMenu(fileName = "Impact Sound Bank", menuName = "Audio/Impact Sound Bank")]
public class ImpactSoundBank : ScriptableObject
{
    [SerializeField]
    private AudioClip[] _clips;

    [SerializeField]
    private float _volume = 1f;

    [SerializeField]
    private float _minMagnitude = 1f;

    [SerializeField]
    private float _maxMagnitude = 10f;

    private ShuffleBag<AudioClip> _clipBag;

    public void Play(float magnitude)
    {
        Play(Vector3.zero, magnitude);
    }

    public void Play(Vector3 position, float magnitude)
    {
        if (magnitude <= _minMagnitude || _clips == null || _clips.Length == 0)
        {
            return;
        }

        if (_clipBag == null)
        {
            _clipBag = new ShuffleBag<AudioClip>(_clips);
        }

        var loudness = _maxMagnitude > _minMagnitude ? Mathf.Clamp01((magnitude - _minMagnitude) / (_maxMagnitude - _minMagnitude)) : 1f;
        EffectSoundInstance.Create(_clipBag.GetNext(), _volume * loudness, position);
    }
}
