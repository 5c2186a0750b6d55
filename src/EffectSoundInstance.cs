using UnityEngine;

/// <summary>
/// A sound played from a sound bank. The bank's volume is scaled by VolumeMultiplier.
/// </summary>
public class EffectSoundInstance : SoundInstance
{
    private float _volume = 1f;
    private float _volumeMultiplier = 1f;

    public float VolumeMultiplier
    {
        get { return _volumeMultiplier; }
        set
        {
            _volumeMultiplier = value;
            _source.volume = _volume * _volumeMultiplier;
        }
    }

    public void SetLooping(bool looping)
    {
        _source.loop = looping;
    }

    /// <summary>
    /// Starts the clip on a new GameObject at the position, at the given volume.
    /// </summary>
    internal static EffectSoundInstance Create(AudioClip clip, float volume, Vector3 position)
    {
        var gameObject = new GameObject(clip.name);
        gameObject.transform.position = position;
        var source = gameObject.AddComponent<AudioSource>();

        var instance = gameObject.AddComponent<EffectSoundInstance>();
        instance._source = source;
        instance._volume = volume;
        instance._source.clip = clip;
        instance._source.volume = volume;
        instance._source.Play();
        return instance;
    }
}
