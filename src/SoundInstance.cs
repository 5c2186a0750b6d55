using UnityEngine;

/// <summary>
/// A playing sound on its own GameObject. The object is destroyed once its clip has finished,
/// unless the source loops.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundInstance : MonoBehaviour
{
    protected AudioSource _source;

    private void Awake()
    {
        _source = GetComponent<AudioSource>();
    }

    private void Update()
    {
        if (!_source.loop && !_source.isPlaying)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Keeps the sound playing through scene loads.
    /// </summary>
    public void SetPersistant(bool persistant = true)
    {
        if (persistant)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    public void StopAndDestroy()
    {
        _source.Stop();
        Destroy(gameObject);
    }
}
