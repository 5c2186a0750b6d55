/*
 * Awake caches the IProjectileImpactListener components on this GameObject, and Impact forwards
 * each hit to every one of them. Subclasses overriding Awake call base so the array is filled.
 */
using UnityEngine;

public abstract class Projectile : MonoBehaviour {

    private IProjectileImpactListener[] _impactListeners;

    public virtual void Awake() {
        _impactListeners = GetComponents<IProjectileImpactListener>();
    }

    protected virtual void Impact(GameObject hitObject, Vector3 hitPosition, Vector3 hitNormal, Vector3 hitDirection) {
        for (int i = 0; i < _impactListeners.Length; i++) {
            _impactListeners[i].OnProjectileImpact(this, hitObject, hitPosition, hitNormal, hitDirection);
        }
    }
}
