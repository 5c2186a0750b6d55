/*
 * A physical projectile launched at _speed along its forward. It raises an impact on each
 * collision. It dies on hitting a ThingsProjectilesCanHit layer or after _lifeTime seconds,
 * running each IKillable on it and then being destroyed.
 */
using UnityEngine;

public class KineticProjectile : Projectile {

    [SerializeField]
    private float _lifeTime = 10f;

    [SerializeField]
    private ParticleSystem _trailParticles;

    [SerializeField]
    private float _speed;

    private const float MINIMUM_LIFE_TIME = 0.2f;

    private float _lifeTimer;

    private Rigidbody[] _rigidbodies;
    private Collider[] _colliders;
    private IKillable[] _killables;

    public override void Awake() {
        base.Awake();
        _killables = GetComponents<IKillable>();
        _colliders = GetComponentsInChildren<Collider>();
        _rigidbodies = GetComponentsInChildren<Rigidbody>();
        // Player collisions stay off for the first 0.2 s; Update turns them back on after that.
        _colliders.IgnoreCollisions(PlayerManager.LocalPlayer.Hitbox, true);
        if (_trailParticles != null) {
            // Unparented so it is not destroyed along with the projectile; Update drags it along
            // while the projectile lives.
            _trailParticles.transform.parent = null;
        }
        for (int i = 0; i < _rigidbodies.Length; i++) {
            _rigidbodies[i].velocity = transform.forward * _speed;
        }
    }

    private void Update() {
        _lifeTimer += Time.deltaTime;

        if (_trailParticles != null) {
            _trailParticles.transform.position = transform.position;
        }

        if (_lifeTimer > MINIMUM_LIFE_TIME) {
            _colliders.IgnoreCollisions(PlayerManager.LocalPlayer.Hitbox, false);
        }

        if (_lifeTimer > _lifeTime) {
            Kill();
        }
    }

    public void Kill() {
        if (_trailParticles != null) {
            _trailParticles.Stop();
        }

        for (int i = 0; i < _killables.Length; i++) {
            _killables[i].OnDeath();
        }

        Destroy(gameObject);
        // Destroy takes effect at frame end, so deactivating hides the projectile and stops its
        // updates at once.
        gameObject.SetActive(false);
    }

    private void OnCollisionEnter(Collision collision) {
        // Impact fires on every collision, even with layers that do not kill the projectile.
        Impact(collision.gameObject, collision.contacts[0].point, collision.contacts[0].normal, transform.forward);

        if (GameManager.ThingsProjectilesCanHit.Contains(collision.gameObject.layer)) {
            Kill();
        }
    }
}
