/*
 * Melee attack behaviour. While the player's camera is visible, the enemy faces the player and
 * stands still to swing whenever the weapon lines up and its cooldown has run out. Otherwise it
 * chases, pausing for a second after each swing. Out of sight, it runs to the player's last seen
 * position.
 */
using UnityEngine;

public class MeleeAttackState : EnemyState
{
    private float _swingCooldown;
    private Vector3 _lastSeenPosition;
    /// <summary>
    /// Starting far in the past keeps the post-swing pause from blocking the first chase.
    /// </summary>
    private float _lastSwingTime = -1000f;

    public override AlertLevel MinimumAlertLevel => AlertLevel.Alerted;

    void Start()
    {
        Rig.ShowWeapon(false);
        _lastSeenPosition = PlayerManager.LocalPlayer.transform.position;
    }

    void Update()
    {
        var target = PlayerManager.LocalPlayer.transform.position;
        var eye = PlayerManager.LocalPlayer.Camera.transform.position;

        if (_enemy.CanSee(eye))
        {
            Movement.LookAt(target);

            _lastSeenPosition = target;

            // The cooldown starts at 0, so the first aimed frame swings at once.
            _swingCooldown -= Time.deltaTime;
            if (_enemy.Weapon != null && _enemy.Weapon.IsAimingAt(eye))
            {
                if (_swingCooldown < 0f)
                {
                    _enemy.Rig.SwingMeleeWeapon();

                    _enemy.Weapon.PullTrigger();
                    _enemy.Weapon.ReleaseTrigger();
                    _swingCooldown = Random.Range(1.5f, 2f);

                    _lastSwingTime = Time.time;
                }
                Movement.Stop();
            }
            else
            {
                if(Time.time - _lastSwingTime > 1f)
                {
                    Movement.Run(target);
                }
                else
                {
                    Movement.Stop();
                }
            }
        }
        else
        {
            Movement.LookAt(_lastSeenPosition);
            Movement.Run(_lastSeenPosition);
        }
    }
}
