/*
 * When OnDeath is called through IKillable, spawns an explosion at this object's position with the
 * serialized radius, damage and knockback.
 */
using UnityEngine;

public class CreateExplosionOnDeath : MonoBehaviour, IKillable {

    [SerializeField]
    private float _radius;

    [SerializeField]
    private float _damage;

    [SerializeField]
    private float _knockback;


    public void OnDeath() {
        Explosion.Create(transform.position, _radius, _damage, _knockback);
    }
}
