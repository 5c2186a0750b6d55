/*
 * Sets up the player at wake-up by finding its camera, rigidbody, movement, health and hands rig,
 * then registers it with the PlayerManager singleton; OnDestroy deregisters it. Weapons move
 * through the hands rig: spawning or picking one up stores it and calls its OnPickedUp with this
 * player, and throwing hands it to the rig and clears the reference. Each frame, being below y =
 * -20 while alive deals damage equal to current health. Health floors that to zero, so the player
 * dies unless god mode is on.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    private Transform _modelTransform;

    [SerializeField]
    private Collider _hitbox;

    [SerializeField]
    private GameObject _startingWeapon;

    private Weapon _weapon;
    private PlayerCamera _camera;
    private Rigidbody _rigidbody;
    private PlayerMovement _movement;
    private Health _health;
    private FirstPersonHandsRig _firstPersonRig;

    public PlayerCamera Camera => _camera;
    public Rigidbody Rigidbody => _rigidbody;
    public Weapon Weapon => _weapon;
    public PlayerMovement Movement => _movement;
    public FirstPersonHandsRig Rig => _firstPersonRig;
    public bool HasWeapon => _weapon != null;
    public Health Health => _health;
    public Collider Hitbox => _hitbox;
    public Transform ModelTransform => _modelTransform;

    /// <summary>
    /// A new cylinder is built on every read from the rigidbody's current position, raised one unit
    /// on y, and its rotation, with the movement height and radius constants, so it always follows
    /// the body.
    /// </summary>
    public Cylinder3 HitboxShape => new Cylinder3(_rigidbody.position + new Vector3(0f, 1f, 0f), _rigidbody.rotation, PlayerMovement.PLAYER_HEIGHT, PlayerMovement.PLAYER_RADIUS);

    void Awake()
    {
        _camera = GetComponentInChildren<PlayerCamera>();
        _rigidbody = GetComponentInChildren<Rigidbody>();
        _movement = GetComponentInChildren<PlayerMovement>();
        _health = GetComponent<Health>();
        _firstPersonRig = GetComponentInChildren<FirstPersonHandsRig>();
        // This registration is paired with the deregistration in OnDestroy.
        SingletonBehaviour<PlayerManager>.Instance.RegisterCharacter(this);
    }

    void Start()
    {
        // Start runs after Awake has found the hands rig that SpawnHeldWeapon calls.
        if (_startingWeapon != null)
        {
            SpawnHeldWeapon(_startingWeapon);
        }
    }

    void Update()
    {
        if (transform.position.y < -20f && _health.IsAlive)
        {
            _health.TakeDamage(_health.CurrentHealth);
        }
    }

    void OnDestroy()
    {
        // When no PlayerManager instance exists, the player is not deregistered and Instance is
        // not touched.
        if (SingletonBehaviour<PlayerManager>.HasInstance)
        {
            SingletonBehaviour<PlayerManager>.Instance.DeregisterCharacter(this);
        }
    }

    public void SpawnHeldWeapon(GameObject weaponPrefab)
    {
        // Any held weapon object is destroyed before the new prefab is spawned at the model
        // transform's pose, so only one spawned weapon stays alive.
        if (_weapon != null)
        {
            Destroy(_weapon.gameObject);
        }
        _firstPersonRig.PickUpWeapon();
        _weapon = GameObject.Instantiate(weaponPrefab, _modelTransform.position, _modelTransform.rotation).GetComponent<Weapon>();
        _weapon.OnPickedUp(this);
    }

    public void PickupWeapon(Weapon weapon)
    {
        // Unlike SpawnHeldWeapon, this only overwrites the reference. PlayerMelee calls it only
        // when the player holds no weapon.
        if (weapon.CanBePickedUp)
        {
            _firstPersonRig.PickUpWeapon();
            _weapon = weapon;
            _weapon.OnPickedUp(this);
        }
    }

    public void ThrowWeapon()
    {
        // No null check on the weapon: PlayerInput only calls this when HasWeapon is true.
        TutorialManager.DismissPrompt(TutorialPrompt.Throwing);
        _firstPersonRig.ThrowWeapon(_weapon);
        _weapon = null;
    }
}
