/*
 * Slides the first-person hands each frame between their authored pose and one a unit lower,
 * showing the current weapon model while the hands are visible and no throw is under way.
 * PickUpWeapon shows the hands and the weapon. ThrowWeapon plays the throw, hides the hands when
 * the throw duration ends, switches off the weapon model and notifies the thrown weapon. A dead
 * player's hands always slide down.
 */
using System.Collections;
using UnityEngine;

public class FirstPersonHandsRig : MonoBehaviour
{
    [SerializeField]
    private float _throwDuration = 0.3f;
    [SerializeField]
    private Animator _handsAnimator;
    [SerializeField]
    private FirstPersonWeaponRig _glock;

    private Vector3 _visibleHandsPosition;
    private Vector3 _hiddenHandsPosition;

    private bool _handsAreVisible;

    private float _hideHandsTimer;

    private FirstPersonWeaponRig _currentWeapon;

    private bool _isThrowing;

    private Player _player;

    private void Awake()
    {
        _player = GetComponentInParent<Player>();

        _currentWeapon = _glock;
        _visibleHandsPosition = _handsAnimator.transform.localPosition;

        _hiddenHandsPosition = _visibleHandsPosition + new Vector3(0f, -1f, 0f);

        // Hands start hidden, so they slide down from their authored pose until PickUpWeapon is
        // called.
        _handsAreVisible = false;

        _handsAnimator.SetFloat("HasWeapon", 1f);
    }

    private void Update()
    {
        if(_hideHandsTimer > 0f)
        {
            _hideHandsTimer -= Time.deltaTime;
            if(_hideHandsTimer <= 0f)
            {
                _handsAreVisible = false;
            }
        }

        if (_handsAreVisible && _player.Health.IsAlive)
        {
            _handsAnimator.transform.localPosition = MathUtils.Approach(_handsAnimator.transform.localPosition, _visibleHandsPosition, 10f);

            if (!_isThrowing)
            {
                _currentWeapon.gameObject.SetActive(true);
            }
        }
        else
        {
            _handsAnimator.transform.localPosition = MathUtils.Approach(_handsAnimator.transform.localPosition, _hiddenHandsPosition, 5f);
        }
    }

    public void ThrowWeapon(Weapon weapon)
    {
        StartCoroutine(ThrowWeaponRoutine(weapon));
    }

    IEnumerator ThrowWeaponRoutine(Weapon weapon)
    {
        _isThrowing = true;
        _handsAnimator.SetTrigger("Throw");
        // Makes Update hide the hands at the same moment the weapon model is switched off below.
        _hideHandsTimer = _throwDuration;
        yield return new WaitForSeconds(_throwDuration);
        _currentWeapon.gameObject.SetActive(false);
        weapon.OnThrown();

        // Keeps _isThrowing set for half a second more, and during that time Update will not
        // reactivate the weapon model.
        yield return new WaitForSeconds(0.5f);
        _isThrowing = false;
    }

    public void PickUpWeapon()
    {
        _hideHandsTimer = 0f;
        _handsAreVisible = true;
        _currentWeapon.gameObject.SetActive(true);
    }

    public void FireWeapon()
    {
        _currentWeapon.Fire();
        _handsAnimator.SetTrigger("Shoot");
    }
}
