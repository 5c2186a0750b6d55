/*
 * Handles a projectile impact: the hit object's Health takes damage, and on layers in
 * ThingsThatAreKnockedByProjectiles its Rigidbody is pushed and a breakable Door is broken. A null
 * impact object does nothing.
 */
using UnityEngine;

public class DealDamageOnImpact : MonoBehaviour, IProjectileImpactListener {

    [SerializeField]
    private float _amount;

    [SerializeField]
    private float _enemyKnockback;

    [SerializeField]
    private float _propKnockback;

    public void OnProjectileImpact(Projectile projectile, GameObject impactObject, Vector3 impactPosition, Vector3 impactNormal, Vector3 impactDirection) {
        if (impactObject != null) {
            // Searched up the parents, so a hit on a child collider still damages the owning
            // Health.
            var health = impactObject.GetComponentInParent<Health>();
            if (health != null) {
                health.TakeDamage(_amount);
            }

            if (GameManager.ThingsThatAreKnockedByProjectiles.Contains(impactObject.layer)) {
                var rigidbody = impactObject.GetComponentInParent<Rigidbody>();
                if (rigidbody != null) {
                    // Layer 11 takes _enemyKnockback and any other layer takes _propKnockback,
                    // applied as an impulse along the shot direction at the hit point.
                    rigidbody.AddForceAtPosition(impactDirection * (impactObject.layer == 11 ? _enemyKnockback : _propKnockback), impactPosition, ForceMode.Impulse);
                }

                var door = impactObject.GetComponentInParent<Door>();
                if (door != null && door.CanBreak) {
                    door.Break();
                }
            }
        }
    }
}
