/*
 * Places a projectile prefab on a surface. A pull, when the weapon is off cooldown, shown, ready
 * and stocked, raycasts from the player's camera up to _placementRange against _placeableLayers. A
 * hit spawns the prefab at the hit point, facing along the surface normal.
 */
using UnityEngine;

public class PlacementWeapon : Weapon {

    [SerializeField]
    private GameObject _projectilePrefab = default;

    [SerializeField]
    private LayerMask _placeableLayers = default(LayerMask).With(8);

    [Header("Stats")]
    [SerializeField]
    private float _placementRange;

    [SerializeField]
    private float _fireCooldown;

    private float _cooldownTimer;
    private bool _triggerReady = true;

    private void Update() {
        // Runs below zero freely; only the <= 0 check matters.
        _cooldownTimer -= Time.deltaTime;
    }

    public override void PullTrigger() {
        base.PullTrigger();
        if (_cooldownTimer <= 0f) {
            if (_animator.IsShowing && _triggerReady && HasAmmo) {
                if (Physics.Raycast(new Ray(Player.Camera.transform.position, Player.Camera.transform.forward), out var hit, _placementRange, _placeableLayers)) {
                    Fire(hit.point, hit.normal);
                    _cooldownTimer = _fireCooldown;
                }
                // Cleared even on a miss, so another attempt needs a release; the cooldown starts
                // only on a hit.
                _triggerReady = false;
            }
        }
    }

    public override void ReleaseTrigger() {
        base.ReleaseTrigger();
        _triggerReady = true;
    }

    private void Fire(Vector3 position, Vector3 direction) {
        if (RequiresAmmo) {
            _ammoStorage.ConsumeAmmo();
        }
        Instantiate(_projectilePrefab, position, Quaternion.LookRotation(direction));
        _animator.Fire();
    }
}
