/*
 * Drives an enemy's animator and hand IK. Gameplay states call AimAt, ShowWeapon, SwingMeleeWeapon
 * and SetMoveSpeed, which either set animator parameters or store an aim point. LateUpdate runs
 * after animation and turns that aim point into hand IK targets around the head. The root's pose
 * from the previous LateUpdate is kept so the left hand IK can be told how far the body moved.
 * AimAt has to be called again every frame, because LateUpdate clears the aim flag once it has
 * used it.
 */
using UnityEngine;

public class EnemyRig : MonoBehaviour
{
    [SerializeField]
    private EnemyPart _head;
    [SerializeField]
    private Transform _weaponAttach;
    [SerializeField]
    private Transform _rightHand;
    [SerializeField]
    private Transform _leftHand;

    [Header("IK")]
    [SerializeField]
    private Vector3 _rightHandOffset;
    [SerializeField]
    private Vector3 _rightHandRotationOffset;
    [SerializeField]
    private Vector3 _leftHandOffset;
    [SerializeField]
    private Vector3 _leftHandRotationOffset;

    private Rigidbody[] _bodies;
    private Animator _animator;
    private bool _weaponIsDrawn;

    private Transform _lookTarget;

    /// <summary>
    /// Set by AimAt; LateUpdate clears it in any frame where it poses the hands.
    /// </summary>
    private bool _isAiming;
    private Vector3 _aimTarget;

    private Vector3 _currentAimTarget;
    private float _aimTimer;

    private Enemy _enemy;

    private TransformIK _leftHandIK;
    private TransformIK _rightHandIK;

    private Vector3 _previousPosition;
    private Quaternion _previousRotation;

    private void Awake()
    {
        _bodies = GetComponentsInChildren<Rigidbody>();
        _animator = GetComponent<Animator>();
        _animator.SetBool("WeaponDrawn", false);
        _enemy = GetComponentInParent<Enemy>();
        _leftHandIK = new TransformIK(_leftHand);
        _rightHandIK = new TransformIK(_rightHand);

        // Seeded here so the first LateUpdate reports no root movement.
        _previousPosition = transform.position;
        _previousRotation = transform.rotation;
    }
    private void Start()
    {
        if(_enemy.Weapon is MeleeWeapon)
        {
            _animator.SetBool("MeleeWeaponDrawn", true);
        }
    }

    public void EquipWeapon(Weapon weapon)
    {
        // Parenting and then resetting the local transform snaps the weapon exactly onto the
        // attach point, whatever its previous pose.
        weapon.transform.parent = _weaponAttach;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localRotation = Quaternion.identity;
        weapon.transform.localScale = Vector3.one;
    }

    private void LateUpdate()
    {
        _leftHandIK.RootHasMoved(
                transform.position - _previousPosition,
        transform.rotation.SubtractRotation(_previousRotation));

        // Hands are only posed while animator layer 1 is in LocomotionWeaponDrawn; otherwise both
        // hands get UpdateCurrent instead.
        if (_isAiming && _weaponIsDrawn
            && _animator.GetCurrentAnimatorStateInfo(1).shortNameHash == Animator.StringToHash("LocomotionWeaponDrawn"))
        {
            _aimTimer -= Time.deltaTime;
            if (_aimTimer < 0f)
            {
                var delta = _head.transform.position.To(_aimTarget);
                // With delta along +z, Cross(delta, up) is (-1, 0, 0), so a positive offset x
                // moves a hand toward world -x.
                var orthogonal = Vector3.Cross(delta, Vector3.up);

                // Offset z points toward the target and y is world up: an offset of (0.2, -0.3,
                // 0.5) puts the hand 0.2 to the side, 0.3 below and 0.5 ahead of the head.
                _rightHandIK.UpdateTargetPosition(_head.transform.position + orthogonal.normalized * _rightHandOffset.x +
                    delta.normalized * _rightHandOffset.z +
                    new Vector3(0f, _rightHandOffset.y, 0f));

                _rightHandIK.UpdateTargetRotation(Quaternion.LookRotation(delta.normalized) * Quaternion.Euler(_rightHandRotationOffset));

                _leftHandIK.UpdateTargetPosition(_head.transform.position + orthogonal.normalized * _leftHandOffset.x +
                    delta.normalized * _leftHandOffset.z +
                    new Vector3(0f, _leftHandOffset.y, 0f));

                _leftHandIK.UpdateTargetRotation(Quaternion.LookRotation(delta.normalized) * Quaternion.Euler(_leftHandRotationOffset));
            }
            _isAiming = false;
        }
        else
        {
            _leftHandIK.UpdateCurrent();
            _rightHandIK.UpdateCurrent();
        }

        _previousPosition = transform.position;
        _previousRotation = transform.rotation;
    }

    public void AimAt(Vector3 point)
    {
        _aimTarget = point;
        _isAiming = true;
    }

    public void SwingMeleeWeapon()
    {
        _animator.SetTrigger("SwingMeleeWeapon");
    }

    public void ShowWeapon(bool show)
    {
        // The timer resets only when the weapon goes from hidden to drawn; 0 minus deltaTime is
        // already below zero, so the next qualifying LateUpdate poses the hands at once.
        if (show && !_weaponIsDrawn)
        {
            _aimTimer = 0f;
        }
        _weaponIsDrawn = show;
        _animator.SetBool("WeaponDrawn", show);
    }

    public void SetMoveSpeed(float normalizedSpeed)
    {
        _animator.SetFloat("MoveSpeed", normalizedSpeed);
    }

    public void BecomeRagdoll()
    {
        _animator.enabled = false;

        for (int i = 0; i < _bodies.Length; i++)
        {
            _bodies[i].isKinematic = false;
        }
    }
}
