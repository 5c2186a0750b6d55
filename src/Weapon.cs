/*
 * Base class for holdable weapons that can belong to the player, an enemy or nobody. Awake caches
 * components and owner, and sets the layer by owner. OnPickedUp parents the weapon to the player's
 * model and hides its physics. OnThrown and OnDropped release it back into the world. While
 * unowned and nearly still, the weapon is picked up when a player collider on layer 10 touches its
 * trigger. Subclasses override the trigger and reload hooks, and can extend pickup, drop and
 * throw.
 */
using UnityEngine;

public abstract class Weapon : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private Collider _pickupTrigger;

    [SerializeField]
    private EffectSoundBank _pickupSound;

    [SerializeField]
    private EffectSoundBank _throwSound;

    [SerializeField]
    private EffectSoundBank _throwEnemyImpactSound;

    #endregion

    #region Private Fields

    protected WeaponAnimator _animator;
    protected Rigidbody _rigidbody;
    protected AmmoStorage _ammoStorage;

    protected Player _player;
    protected Enemy _enemy;

    protected Collider[] _colliders;
    protected bool _wasThrown;

    protected EnemyPart _holdingPart;

    #endregion

    #region Public Properties

    public Rigidbody RigidBody
    {
        get { return _rigidbody; }
    }

    public WeaponAnimator Animator
    {
        get { return _animator; }
    }

    public Player Player
    {
        get { return _player; }
    }

    public AmmoStorage AmmoStorage
    {
        get { return _ammoStorage; }
    }

    public bool HasAmmo
    {
        // A weapon without an AmmoStorage counts as always having ammo.
        get { return _ammoStorage == null || _ammoStorage.HasAmmo; }
    }

    public bool RequiresAmmo
    {
        get { return _ammoStorage != null; }
    }

    public bool HeldByPlayer
    {
        get { return _player != null; }
    }

    public bool WasThrown
    {
        get { return _wasThrown; }
    }

    public bool CanBePickedUp
    {
        // A weapon with no pickup trigger assigned can never be picked up.
        get { return _pickupTrigger != null; }
    }

    public EffectSoundBank ThrowEnemyImpactSound
    {
        get { return _throwEnemyImpactSound; }
    }

    #endregion

    #region MonoBehaviour Methods & Static Helpers

    protected virtual void Awake()
    {
        _ammoStorage = GetComponent<AmmoStorage>();
        _animator = GetComponentInChildren<WeaponAnimator>();
        _rigidbody = GetComponentInChildren<Rigidbody>();
        _player = GetComponentInParent<Player>();
        _enemy = GetComponentInParent<Enemy>();
        _colliders = GetComponentsInChildren<Collider>();
        _holdingPart = GetComponentInParent<EnemyPart>();

        // A weapon under an enemy goes to layer 11 with its pickup trigger off, so the player
        // cannot grab it while the enemy holds it. Any other weapon goes to layer 15.
        if (_enemy != null)
        {
            ChangeLayer(11);

            if (_pickupTrigger != null)
            {
                _pickupTrigger.enabled = false;
            }
        }
        else
        {
            ChangeLayer(15);
        }
    }

    private void Start()
    {
        // The holding part is looked up again here because the hierarchy may have changed since
        // Awake.
        _holdingPart = GetComponentInParent<EnemyPart>();
    }

    #endregion

    #region Public API

    public void OnPickedUp(Player player)
    {
        _wasThrown = false;
        _player = player;

        _pickupSound.Play();

        OnPickedUp();
    }

    public void Drop()
    {
        OnDropped();
    }

    public virtual bool IsAimingAt(Vector3 point)
    {
        return false;
    }

    protected virtual void OnPickedUp()
    {
        // The weapon is reset to sit exactly at the model's origin with unit scale, whatever
        // transform it had in the world.
        transform.parent = Player.ModelTransform;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;

        if (_pickupTrigger != null)
        {
            _pickupTrigger.enabled = false;
        }

        _rigidbody.isKinematic = true;
        _animator.SetVisible(false);

        // The weapon's colliders ignore the holder's collider while it is held. OnDropped, and
        // OnThrown after its delay, turn this back on.
        _colliders.IgnoreCollisions(_player.Movement.Collider, true);

        ChangeLayer(13);
    }

    public virtual void OnThrown()
    {
        _wasThrown = true;
        _player = null;

        _throwSound.Play();

        transform.parent = null;
        transform.localScale = Vector3.one;

        // The throw uses the local player's camera, because _player has just been cleared.
        var camera = PlayerManager.LocalPlayer.Camera.MainCamera;

        Vector3 spawnOffset = new Vector3(0.15f, -0.15f, 0.4f);
        // The weapon spawns 0.15 units right, 0.15 units down and 0.4 units ahead of the camera.
        transform.position = camera.transform.position + camera.transform.right * spawnOffset.x + camera.transform.up * spawnOffset.y + camera.transform.forward * spawnOffset.z;

        Vector3 forward = camera.transform.forward;

        RaycastHit hit;
        // If the camera's forward ray hits something within 100 units, the throw aims from the
        // spawn point at that hit point, so it travels toward what the crosshair shows.
        if (Physics.Raycast(camera.GetForwardRay(), out hit, 100, GameManager.ThingsProjectilesCanHit))
        {
            forward = transform.position.To(hit.point).normalized;
        }

        _rigidbody.isKinematic = false;

        _rigidbody.angularDrag = 0;
        // The angular velocity limit is raised to 30 so that the spin of 25 about the weapon's
        // local X axis is not capped.
        _rigidbody.maxAngularVelocity = 30;

        _rigidbody.AddForce(forward * 25, ForceMode.VelocityChange);

        _rigidbody.angularVelocity = _rigidbody.transform.TransformVector(25, 0, 0);

        _animator.SetVisible(true);

        ChangeLayer(15);

        if (_pickupTrigger != null)
        {
            _pickupTrigger.enabled = true;
        }

        // After 0.2 s, the normal spin limits come back and the weapon can collide with the player
        // again. The delay lets it clear the thrower's body first.
        this.InvokeDelayed(() =>
        {
            _rigidbody.maxAngularVelocity = 7;
            _rigidbody.angularDrag = 0.05f;

            _colliders.IgnoreCollisions(PlayerManager.LocalPlayer.Movement.Collider, false);
        }, 0.2f);
    }

    private void ChangeLayer(int layer)
    {
        gameObject.SetLayerRecursively(layer);

        if (_pickupTrigger != null)
        {
            // The recursive layer change also reaches the pickup trigger, so the trigger is put
            // back on layer 9 afterwards.
            _pickupTrigger.gameObject.layer = 9;
        }
    }

    protected virtual void OnDropped()
    {
        _colliders.IgnoreCollisions(PlayerManager.LocalPlayer.Movement.Collider, false);

        ChangeLayer(15);

        if (_pickupTrigger != null)
        {
            _pickupTrigger.enabled = true;
        }

        _player = null;
        // Both owners are cleared, so TryGetPickedUp can accept this weapon again.
        _enemy = null;

        transform.parent = null;
        transform.localScale = Vector3.one;

        _rigidbody.isKinematic = false;
    }

    public virtual void PullTrigger()
    {
    }

    public virtual void ReleaseTrigger()
    {
    }

    public virtual void TryReload()
    {
    }

    #endregion

    #region Unity Event Functions

    private void OnTriggerStay(Collider collider)
    {
        TryGetPickedUp(collider.gameObject);
    }

    private void TryGetPickedUp(GameObject go)
    {
        if (_player == null && _enemy == null && go.layer == 10)
        {
            // Pickup needs a speed below 1 (squared magnitude below 1), so a weapon still in
            // flight is not caught.
            if (_rigidbody.velocity.sqrMagnitude < 1.0f)
            {
                var player = go.GetComponentInParent<Player>();

                if (player != null && !player.HasWeapon)
                {
                    player.PickupWeapon(this);
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Only an enemy-held weapon that has a holding part forwards collisions from the listed
        // layers to its enemy.
        if (_enemy != null && GameManager.ThingsThatCanDamageEnemiesByColliding.Contains(collision.gameObject.layer))
        {
            if (_holdingPart != null)
            {
                _enemy.OnPartCollision(collision, _holdingPart);
            }
        }
    }

    #endregion
}
