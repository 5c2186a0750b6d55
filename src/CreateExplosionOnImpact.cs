/*
 * Spawns an explosion at the hit point of every impact its projectile reports, using the
 * serialized radius, damage and knockback.
 */
using UnityEngine;

public class CreateExplosionOnImpact : MonoBehaviour, IProjectileImpactListener {

    [SerializeField]
    private float _radius;

    [SerializeField]
    private float _damage;

    [SerializeField]
    private float _knockback;

    public void OnProjectileImpact(Projectile projectile, GameObject impactObject, Vector3 impactPosition, Vector3 impactNormal, Vector3 impactDirection) {
        Explosion.Create(impactPosition, _radius, _damage, _knockback);
    }
}
