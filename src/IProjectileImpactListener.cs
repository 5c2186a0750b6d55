using UnityEngine;

/// <summary>
/// Told by the Projectile on the same object where and how it hit.
/// </summary>
public interface IProjectileImpactListener
{
    void OnProjectileImpact(Projectile projectile, GameObject impactObject, Vector3 impactPosition, Vector3 impactNormal, Vector3 impactDirection);
}
