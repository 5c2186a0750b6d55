/*
 * On every collision, passes the relative impact speed to the impact sound bank.
 */
using UnityEngine;

public class ImpactSounds : MonoBehaviour
{
    [SerializeField]
    private ImpactSoundBank _sound;

    void OnCollisionEnter(Collision collision)
    {
        _sound.Play(collision.relativeVelocity.magnitude);
    }
}
