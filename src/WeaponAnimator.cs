/*
 * Animates a weapon's view model. Update keeps easing its local position toward a target and its
 * local rotation back to identity. Fire kicks the rotation upward by a random recoil amount and,
 * when a player holds the weapon, shakes and kicks that player's camera. Raise and Swing drive the
 * optional Animator, and an "Attack" animation event calls Hit on the owning MeleeWeapon.
 */
using GS.Components;
using UnityEngine;

public class WeaponAnimator : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private FloatRange _recoil;

    [SerializeField]
    private float _shakeAmount; 

    [SerializeField]
    private float _shakeDuration;

    [SerializeField]
    private float _cameraRecoil;

    #endregion

    #region Static Fields

    public static readonly Vector3 HiddenPosition = Vector3.down * 0.5f;

    #endregion

    #region Private Fields

    private Vector3 _targetPosition;

    private bool _isReloading;

    private Renderer[] _renderers;
    private Weapon _weapon;

    private Animator _animator;

    #endregion

    #region Public Properties

    public bool IsShowing
    {
        get { return true; }
    }

    public bool IsHidden
    {
        get { return false; }
    }

    #endregion

    #region MonoBehaviour Methods

    private void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>();
        _weapon = GetComponentInParent<Weapon>();
        _animator = GetComponentInChildren<Animator>();
    }

    #endregion

    #region Public API

    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    private void Update()
    {
        // A rate of 8 is passed to Approach and SlerpApproach here. This is what pulls the
        // rotation back to rest after Fire's recoil kick.
        transform.localPosition = transform.localPosition.Approach(_targetPosition, 8);
        transform.localRotation = transform.localRotation.SlerpApproach(Quaternion.identity, 8);
    }

    public void Raise()
    {
        if (_animator != null)
        {
            _animator.SetTrigger("Raise");
        }
    }

    public void Swing()
    {
        if (_animator != null)
        {
            // Clearing any pending Raise stops it from firing again right after the swing.
            _animator.ResetTrigger("Raise");
            _animator.SetTrigger("Swing");
        }
    }

    public void Fire()
    {
        // The pitch is negated, so a positive recoil value tilts the weapon up. Update then eases
        // it back.
        transform.localRotation = Quaternion.Euler(-_recoil.ChooseRandom(), 0, 0);

        if (_weapon.HeldByPlayer)
        {
            _weapon.Player.Camera.CameraShake.AddShake(_shakeAmount, _shakeDuration);
            // The recoil is passed float.PositiveInfinity as its second argument.
            _weapon.Player.Camera.CameraShake.AddRecoil(_cameraRecoil, float.PositiveInfinity);
        }
    }

    #endregion

    #region Animation Events

    private void AnimationEvent(string eventName)
    {
        // Animation clips call this by name. Only "Attack" is handled, and every other event name
        // is ignored.
        if (eventName == "Attack")
        {
            (_weapon as MeleeWeapon).Hit();
        }
    }

    #endregion
}
