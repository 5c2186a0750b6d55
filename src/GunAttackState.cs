/*
 * Ranged attack behaviour. While the player's camera is visible, the enemy faces the player and
 * aims at the camera. It alternates sideways dodges with pauses and fires on a random cooldown
 * whenever the weapon lines up, gaining accuracy with each shot. Once it loses sight, it runs to
 * where the player last stood. The shot cooldown, dodge timer and dodge cooldown only count down
 * while the player is visible.
 */
using UnityEngine;

public class GunAttackState : EnemyState
{
    private float _shotCooldown;
    private Vector3 _lastSeenPosition;

    private float _dodgeTimer;
    private float _dodgeDirection;
    private float _dodgeCooldown;

    public override AlertLevel MinimumAlertLevel => AlertLevel.Alerted;

    void Start()
    {
        Rig.ShowWeapon(true);
        _shotCooldown = Random.Range(0.5f, 1f);
        _lastSeenPosition = PlayerManager.LocalPlayer.transform.position;
        if (RandomUtils.Chance(0.5f))
        {
            StartDodging();
        }
    }

    private void StartDodging()
    {
        _dodgeCooldown = Random.Range(1f, 2f);
        _dodgeTimer = Random.Range(1f, 2f);
        _dodgeDirection = RandomUtils.CoinToss() ? -1f : 1f;
    }

    void Update()
    {
        var target = PlayerManager.LocalPlayer.transform.position;
        var eye = PlayerManager.LocalPlayer.Camera.transform.position;

        if (_enemy.CanSee(eye))
        {
            if(_dodgeTimer > 0f)
            {
                _dodgeTimer -= Time.deltaTime;

                var relativeDirection = _enemy.transform.position.To(PlayerManager.LocalPlayer.transform.position).WithY(0f);
                var orthogonal = Vector3.Cross(relativeDirection.normalized, Vector3.up);

                // The move target is 2 units sideways, perpendicular to the flattened line to the
                // player; it is recomputed each frame, so the enemy keeps strafing for the whole
                // dodge.
                Movement.Run(transform.position + _dodgeDirection * orthogonal * 2f);
            }
            else
            {
                Movement.Stop();
                _dodgeCooldown -= Time.deltaTime;
                // If no dodge was started in Start, both timers are 0, so the first visible frame
                // here begins one.
                if(_dodgeCooldown < 0f)
                {
                    StartDodging();
                }
            }

            Movement.LookAt(target);

            Rig.AimAt(eye);
            _lastSeenPosition = target;

            _shotCooldown -= Time.deltaTime;
            if (_shotCooldown < 0f && _enemy.Weapon.IsAimingAt(eye))
            {
                _enemy.Weapon.PullTrigger();
                _enemy.Weapon.ReleaseTrigger();
                _shotCooldown = Random.Range(0.5f, 1.5f);

                _enemy.SetAccuracy(_enemy.Accuracy + 0.25f);
            }
        }
        else
        {
            Movement.LookAt(_lastSeenPosition);
            Movement.Run(_lastSeenPosition);
        }

    }
}
