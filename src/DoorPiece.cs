/*
 * Plays a break sound at its own position when a joint on this object breaks, and moves the object
 * to layer 15.
 */
using UnityEngine;

public class DoorPiece : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private ImpactSoundBank _breakSound;

    #endregion

    #region MonoBehaviour Methods & Static Helpers

    private void OnJointBreak()
    {
        _breakSound.Play(transform.position, 4.5f);
        gameObject.layer = 15;
    }

    #endregion
}
