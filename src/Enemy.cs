/*
 * Ties an enemy's components together and runs its state changes. Awake caches Health, movement,
 * rig and an optional weapon, equips the weapon, and registers with EnemyManager and with the room
 * at the spawn position. Start falls back to IdleState when no state component exists. Alerts move
 * the enemy into investigate or attack states, and collisions on its parts can deal damage.
 * OnDeath switches to DeadState, ragdolls, drops the weapon and deregisters. Each state is a
 * component on this GameObject, and ChangeState destroys the old one before adding the next.
 */
using UnityEngine;

public class Enemy : MonoBehaviour, IKillable
{
    public Vector3 EyePosition
    {
        get { return transform.position.WithY(1.5f); }
    }
    public Health Health
    {
        get { return _health; }
    }

    public EnemyMovement Movement
    {
        get { return _movement; }
    }
    
    public EnemyRig Rig
    {
        get { return _rig; }
    }

    public AlertLevel AlertLevel
    {
        get { return _alertLevel; }
    }

    public Weapon Weapon
    {
        get { return _weapon; }
    }
    
    public float Accuracy
    {
        get { return _accuracy; }
    }
    
    [SerializeField]
    private ImpactSoundBank _impactSound;
    
    private AlertLevel _alertLevel;
    private Health _health;
    private EnemyRig _rig;
    private EnemyState _currentState;
    private EnemyMovement _movement;
    private Weapon _weapon;
    
    private float _accuracy; // 0 is bad aim, 1 is head shot.

    private const float MAX_VISION_DISTANCE = 30f;
    
    private void Awake()
    {
        _health = GetComponent<Health>();
        _currentState = GetComponent<EnemyState>();
        _movement = GetComponent<EnemyMovement>();
        _rig = GetComponentInChildren<EnemyRig>();
        _weapon = GetComponentInChildren<Weapon>();

        if (_weapon != null)
        {
            // Requires an EnemyRig among the children whenever a weapon is found.
            _rig.EquipWeapon(_weapon);
        }
        
        SingletonBehaviour<EnemyManager>.Instance.RegisterEnemy(this);
        
        // Room registration uses only the position at Awake time.
        var room = SingletonBehaviour<RoomManager>.Instance.GetRoom(transform.position);
        room.RegisterEnemy(this);
    }
    
    private void Start()
    {
        // Runs only when no EnemyState component was on the object at Awake.
        if (_currentState == null)
        {
            ChangeState<IdleState>();
        }
    }
    
    public void SetAccuracy(float accuracy)
    {
        // Clamps to [0,1]; for example, 1.3 becomes 1 and -0.2 becomes 0.
        _accuracy = Mathf.Clamp01(accuracy);
    }

    public void OnDeath()
    {
        // DeadState passes ChangeState's dead check, so this works whether or not health has
        // already reached zero.
        ChangeState<DeadState>();
        _rig.ShowWeapon(false);
        _rig.BecomeRagdoll();
        
        if (_weapon != null)
        {
            _weapon.Drop();
        }
        
        SingletonBehaviour<GameManager>.Instance.OnEnemyKilled();
        
        // OnDestroy may deregister again later; List.Remove then finds nothing and changes
        // nothing.
        SingletonBehaviour<EnemyManager>.Instance.DeregisterEnemy(this);
    }

    public void OnAlerted(Vector3 position, AlertLevel newAlertLevel)
    {
        // Alert levels only rise, and a dead enemy ignores alerts; a repeated or lower level is
        // dropped.
        if (newAlertLevel > _alertLevel && _health.IsAlive)
        {
            _alertLevel = newAlertLevel;

            // Keeps the current state if its MinimumAlertLevel already meets or exceeds the new
            // level.
            if (_currentState == null || _currentState.MinimumAlertLevel < newAlertLevel)
            {
                switch (newAlertLevel)
                {
                    case AlertLevel.Curious:
                        ChangeState<InvestigateState>().Setup(position);
                        break;
                    case AlertLevel.Alerted:
                        // Unarmed enemies and the exact MeleeWeapon type choose melee. Subclasses
                        // use the gun state.
                        if (_weapon == null || _weapon.GetType() == typeof(MeleeWeapon))
                            ChangeState<MeleeAttackState>();
                        else
                            ChangeState<GunAttackState>();
                        break;
                    default:
                        // Any level other than Curious or Alerted that gets past the checks above
                        // throws.
                        throw new System.ArgumentOutOfRangeException(nameof(newAlertLevel), newAlertLevel, null);
                }
            }
        }
    }

    /// <summary>
    /// Returns false beyond 30 units, or when anything on the LOS-blocking layers lies between the
    /// eye position and the point; facing direction and field of view are not checked.
    /// </summary>
    public bool CanSee(Vector3 point)
    {
        Vector3 eyeDirection = (point - this.EyePosition);
        float distance = eyeDirection.magnitude;
        
        if (distance > MAX_VISION_DISTANCE)
        {
            return false;
        }
        if (Physics.Raycast(this.EyePosition, eyeDirection.normalized, distance, GameManager.ThingsThatBlockEnemyLOS))
        {
            return false;
        }

        return true;
    }
    
    public void OnPartCollision(Collision collision, EnemyPart part)
    {
        float collisionMagnitude = collision.relativeVelocity.magnitude;
        this._impactSound.Play(collisionMagnitude);
        // The impact sound plays for every collision, but damage needs a relative speed above 10
        // and a living enemy.
        if (collisionMagnitude > 10f && _health.IsAlive)
        {
            if (GameManager.ThingsThatCanDamageEnemiesByColliding.Contains(collision.gameObject.layer))
            {
                var weapon = collision.gameObject.GetComponentInParent<Weapon>();
                // Non-weapon objects on damaging layers always hurt; weapons hurt only when
                // thrown, so a held weapon touching the enemy does nothing.
                if (weapon == null || weapon.WasThrown)
                {
                    PlayerManager.LocalPlayer.Camera.Blood.SpawnBlood(collision.contacts[0].point, collision.relativeVelocity.normalized);
                    // Deals 100 damage per qualifying hit; whether that kills depends on Health.
                    this._health.TakeDamage(100f);
                    if (weapon != null && weapon.WasThrown)
                    {
                        weapon.ThrowEnemyImpactSound.Play(this.transform.position);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the active state of type T, adding it if needed. A dead enemy accepts only
    /// DeadState, and any other type returns null. The exact same type returns the existing
    /// instance without restarting it. Otherwise the old state is destroyed, movement is stopped
    /// and a new T is added; Destroy takes effect at the end of the frame, so both components exist
    /// briefly.
    /// </summary>
    public T ChangeState<T>() where T : EnemyState
    {
        if (this._health.IsDead && typeof(T) != typeof(DeadState))
        {
            return null;
        }
        if (this._currentState == null)
        {
            this._movement.Stop();
            this._currentState = this.gameObject.AddComponent<T>();
            return (T)this._currentState;
        }
        if (this._currentState.GetType() == typeof(T))
        {
            return (T)this._currentState;
        }
        else
        {
            Destroy(this._currentState);
            this._movement.Stop();
            this._currentState = this.gameObject.AddComponent<T>();
            return (T)this._currentState;
        }
    }
    
    private void OnDestroy()
    {
        if (gameObject.SceneExists())
        {
            SingletonBehaviour<EnemyManager>.Instance.DeregisterEnemy(this);
        }
    }
}
