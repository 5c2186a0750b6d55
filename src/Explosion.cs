/*
 * Damages each Health that has a collider inside the radius on the GetCollisionMatrixMask(14)
 * layers and no LayerMasks.World geometry in between, scaled down with distance.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Explosion {

    public static void Create(Vector3 position, float radius, float damage, float knockBackForce) {
        var overlappingColliders = Physics.OverlapSphere(position, radius, PhysicsUtils.GetCollisionMatrixMask(14));
        // A health with several colliders in range is damaged once, through the first one in sight.
        var damagedHealths = new HashSet<Health>();
        for (int i = 0; i < overlappingColliders.Length; i++) {
            var health = overlappingColliders[i].GetComponentInParent<Health>();
            if (health != null) {
                var directionToHealth = position.To(overlappingColliders[i].transform.position);
                // The cover test runs before Add, so a blocked collider leaves its Health free to
                // be hit through another of its colliders.
                if (!Physics.Raycast(position, directionToHealth.normalized, directionToHealth.magnitude, LayerMasks.World) && damagedHealths.Add(health)) {
                    float damagePercent = 1f;
                    var closestPoint = overlappingColliders[i].ClosestPoint(position);
                    if (closestPoint != overlappingColliders[i].transform.position) {
                        // Distance to the nearest surface over radius, inverted: radius 4 at 2
                        // away gives 0.5 before the cubic ease. A closest point at the pivot keeps
                        // full damage.
                        damagePercent = Easing.Ease(1f - Mathf.Clamp01((closestPoint - position).magnitude / radius), EasingType.Cubic);
                    }
                    health.TakeDamage(damage * damagePercent);
                }
            }
        }
    }
}
