/*
 * Plays one shot's feedback: an optional muzzle flash, camera shake and recoil on the local
 * player's camera, then the fire sound.
 */
using UnityEngine;

public class FirstPersonWeaponRig : MonoBehaviour
{
    [SerializeField]
    private Transform _muzzlePosition;
    [SerializeField]
    private GameObject _muzzleFlashPrefab;

    [SerializeField]
    private float _shakeAmount;
    [SerializeField]
    private float _shakeDuration;
    [SerializeField]
    private float _cameraRecoil;
    [SerializeField]
    private float _muzzleFlashScale = 1f;

    [SerializeField]
    private EffectSoundBank _fireSound;

    public void Fire()
    {
        if(_muzzleFlashPrefab != null)
        {
            // The flash is parented to the muzzle with a random roll of 0 to 359 degrees, since
            // the int overload of Range excludes 360.
            var muzzleFlash = Instantiate(_muzzleFlashPrefab, _muzzlePosition.position, _muzzlePosition.rotation * Quaternion.Euler(0f, 0f, Random.Range(0, 360)), _muzzlePosition);
            // Dividing by the muzzle's world scale cancels it, so the flash's world size is
            // _muzzleFlashScale however the parent is scaled.
            muzzleFlash.transform.localScale = new Vector3(1f / _muzzlePosition.lossyScale.x, 1f / _muzzlePosition.lossyScale.y, 1f / _muzzlePosition.lossyScale.z) * _muzzleFlashScale;
            muzzleFlash.SetLayerRecursively(13);
        }

        PlayerManager.LocalPlayer.Camera.CameraShake.AddShake(_shakeAmount, _shakeDuration);
        PlayerManager.LocalPlayer.Camera.CameraShake.AddRecoil(_cameraRecoil, float.PositiveInfinity);
        _fireSound.Play();
    }
}
