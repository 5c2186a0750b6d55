using UnityEngine;

public class Health : MonoBehaviour
{
    [SerializeField]
    private EffectSoundBank _damageSound;

    [SerializeField]
    private EffectSoundBank _deathSound;

    [SerializeField]
    private int _maxHealth = 100;

    private int _currentHealth;

    private IDamageable[] _damageables;

    private IKillable[] _killables;

    private IDestroyWhenKilled[] _onKillDestroyers;

    private bool _isPlayerHealth;

    private float _lastDamagedTime;

    public bool IsDead => _currentHealth <= 0;
    public bool IsAlive => _currentHealth > 0;
    public float CurrentHealth => _currentHealth;
    public float Proportion => (float)_currentHealth / _maxHealth;
    public float LastDamageTime => _lastDamagedTime;

    void Awake()
    {
        _currentHealth = _maxHealth;
        _killables = GetComponentsInChildren<IKillable>();
        _onKillDestroyers = GetComponentsInChildren<IDestroyWhenKilled>();
        _damageables = GetComponentsInChildren<IDamageable>();
        _isPlayerHealth = GetComponent<Player>() != null;
    }

    void Update()
    {
        // Only the player's health regenerates, and it refills all at once rather than gradually
        // once more than two seconds pass without damage.
        if (IsAlive && _isPlayerHealth && Time.time - _lastDamagedTime > 2f)
        {
            _currentHealth = _maxHealth;
        }
    }

    public void FullyRestore()
    {
        OnHealthReplenished(_maxHealth);
    }

    /// <summary>
    /// Clamped so restoring never pushes health above the maximum, e.g. 60 + 100 gives 100.
    /// </summary>
    void OnHealthReplenished(int amount)
    {
        _currentHealth = Mathf.Min(_maxHealth, _currentHealth + amount);
    }

    /// <summary>
    /// Damage only applies while alive, so a body that is already dead never re-runs death handling
    /// or destroys its objects twice.
    /// </summary>
    void OnDamageReceived(int amount)
    {
        if (IsAlive)
        {
            if (_isPlayerHealth)
            {
                // God mode skips the damage indicator, the damage timestamp and the health change,
                // so regeneration timing is untouched as well.
                if (SingletonBehaviour<Cheats>.Instance.GodMode == true)
                    return;
                SingletonBehaviour<HUD>.Instance.ShowDamageIndicator();
            }

            // Stamped before health drops so the regeneration wait restarts from this hit.
            _lastDamagedTime = Time.time;

            _currentHealth -= amount;

            _damageSound.Play(transform.position);
            foreach (IDamageable damageable in _damageables)
            {
                damageable.OnDamageTaken(amount);
            }

            // Death is checked after the subtraction, so overkill still triggers death exactly
            // once.
            if (IsDead)
            {
                _deathSound.Play(transform.position);
                foreach (IKillable killable in _killables)
                {
                    killable.OnDeath();
                }

                foreach (IDestroyWhenKilled onKillDestroyer in _onKillDestroyers)
                {
                    // Every IDestroyWhenKilled must be a MonoBehaviour, otherwise the cast yields
                    // null here.
                    Destroy((onKillDestroyer as MonoBehaviour).gameObject);
                }
            }
        }
    }

    public void TakeDamage(float amount)
    {
        if (IsAlive)
        {
            // This code is for when a shot takes us from 0.2 health to -0.8 Health
            // Without this, the player would receive 0 damage
            
            // Get how many health we have before we do damage
            int originalHealth = Mathf.FloorToInt(_currentHealth);
            // Get how many health we have after we do damage
            int damagedHealth = Mathf.FloorToInt(_currentHealth - amount);
            // Our true damage is how far we dropped down the whole numbers
            int trueDamageReceived = originalHealth - damagedHealth;

            // This check makes sure that if our integer health dropped all the way to 0, we
            // receive at least 1 point of damage so we don't miss out on damage/
            if (damagedHealth <= 0)
            {
                // Health is whole numbers, so 0.4 damage from 1 health floors 1 to 1 and 0.6 to 0,
                // giving 1; from 5 health, 0.4 damage gives 5 and 4 so 1 point, but 0.2 from 5.5
                // would give 0 if health were fractional.
                trueDamageReceived = Mathf.Max(trueDamageReceived, 1);
            }

            // Only apply the actual true damage we received
            OnDamageReceived(trueDamageReceived);
        }
    }
}
