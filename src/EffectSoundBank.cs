using UnityEngine;

/// <summary>
/// A set of interchangeable clips. Each Play takes the next clip from a shuffle bag, so variants
/// rotate rather than repeat.
/// </summary>
[CreateAssetMenu(fileName = "Effect Sound Bank", menuName = "Audio/Effect Sound Bank")]
public class EffectSoundBank : ScriptableObject
{
    [SerializeField]
    private AudioClip[] _clips;

    [SerializeField]
    private float _volume = 1f;

    private ShuffleBag<AudioClip> _clipBag;

    public EffectSoundInstance Play()
    {
        return Play(Vector3.zero);
    }

    /// <summary>
    /// Returns null, playing nothing, when the bank has no clips.
    /// </summary>
    public EffectSoundInstance Play(Vector3 position)
    {
        if (_clips == null || _clips.Length == 0)
        {
            return null;
        }

        if (_clipBag == null)
        {
            _clipBag = new ShuffleBag<AudioClip>(_clips);
        }

        return EffectSoundInstance.Create(_clipBag.GetNext(), _volume, position);
    }
}
