/*
 * A melee attack in two steps. PullTrigger raises the weapon when it is shown and stocked.
 * ReleaseTrigger schedules the swing sound and Hit, and Hit damages each Health whose collider is
 * swept by a capsule in front of _enemy.
 */
using UnityEngine;

public class MeleeWeapon : Weapon {

    [SerializeField]
    private float _attackRange = 1.5f;

    [SerializeField]
    private float _damage = 1f;

    [SerializeField]
    private float _knockback;

    [SerializeField]
    private float _swingTime;

    [SerializeField]
    private EffectSoundBank _swingSound;

    [SerializeField]
    private float _swingSoundDelay;

    private bool _isRaised;

    public override void PullTrigger() {
        base.PullTrigger();
        if (_animator.IsShowing && !_isRaised && HasAmmo) {
            _isRaised = true;
        }
    }

    public override void ReleaseTrigger() {
        base.ReleaseTrigger();
        if (_isRaised) {
            this.InvokeDelayed(() => {
                if (_enemy != null) {
                    _swingSound.Play(transform.position);
                }
            }, _swingSoundDelay, false);
            // Both delays count from release. Clearing _isRaised makes a second release do nothing
            // until the next raise.
            this.InvokeDelayed(Hit, _swingTime, false);
            _isRaised = false;
        }
    }

    public override bool IsAimingAt(Vector3 point) {
        // Counts horizontal distance only, with 0.5 spare, so a range of 1.5 accepts points under
        // 1.0 away.
        return (transform.position.To(point).WithY(0f)).magnitude < _attackRange - 0.5f;
    }

    public void Hit() {

        if (_enemy == null) {
            return;
        }

        if (RequiresAmmo) {
            _ammoStorage.ConsumeAmmo();
        }

        // The capsule starts at height 1.0 at the enemy's position and runs _attackRange along its
        // forward with radius 0.5.
        var capsule = new Capsule3(_enemy.transform.position.WithY(1.0f), _enemy.transform.forward, _attackRange, 0.5f);
        var hits = Physics.SphereCastAll(capsule.InnerStartPoint, capsule.Radius, capsule.Direction, capsule.Length, GameManager.ThingsMeleeWeaponsCanHit);
        for (int i = 0; i < hits.Length; i++) {
            var health = hits[i].collider.GetComponentInParent<Health>();
            if (health != null) {
                // Damage is applied per collider hit, so a Health with several colliders in the
                // sweep is damaged for each of them.
                health.TakeDamage(_damage);
            }
        }
    }

    private void OnDrawGizmos() {
    }
}
