/*
 * A gun used by both the player and enemies. A pull, when the gun is off cooldown, shown and its
 * trigger is ready, fires a projectile in a random direction inside an accuracy cone. Without ammo
 * it plays the empty sound instead. Firing alerts nearby enemies and spends ammo only for the
 * player. It also locks the trigger until release unless the gun is automatic.
 */
using UnityEngine;

public class ProjectileWeapon : Weapon {

    [SerializeField]
    private Transform _muzzlePosition = default;

    [SerializeField]
    private GameObject _projectilePrefab = default;

    [SerializeField]
    private GameObject _muzzleFlashPrefab = default;

    [SerializeField]
    private EffectSoundBank _noAmmoSound = default;

    [SerializeField]
    private EffectSoundBank _fireSound = default;

    [Header("Stats")]
    [SerializeField]
    private bool _isAutomatic = false;

    [SerializeField]
    private float _fireCooldown;

    [SerializeField]
    private float _accuracyConeAngle;

    [SerializeField]
    private float _reloadTime;

    [SerializeField]
    private float _alertDistance = 20f;

    private float _cooldownTimer;
    private bool _triggerReady = true;

    private void Update() {
        _cooldownTimer -= Time.deltaTime;
    }

    public override void PullTrigger() {
        base.PullTrigger();
        if (_cooldownTimer <= 0f) {
            if (_animator.IsShowing && _triggerReady) {
                if (HasAmmo) {
                    if (HeldByPlayer) {
                        // Player shots start half a unit ahead of the camera along its view.
                        var position = Player.Camera.transform.position + Player.Camera.transform.forward * 0.5f;
                        var direction = RandomUtils.OnUnitSphereCap(Player.Camera.transform.forward, _accuracyConeAngle);
                        Fire(position, direction);
                        TutorialManager.DismissPrompt(TutorialPrompt.Shooting);
                    } else if (_enemy != null) {
                        _fireSound.Play(transform.position);
                        var position = _muzzlePosition.position;
                        // Enemy spread widens as accuracy falls: Accuracy 1 adds 5°, 0.5 adds
                        // 12.5° and 0 adds 20° to _accuracyConeAngle.
                        var direction = RandomUtils.OnUnitSphereCap(_muzzlePosition.forward, _accuracyConeAngle + Mathf.Lerp(5f, 20f, 1f - _enemy.Accuracy));
                        Fire(position, direction);
                    }
                    // Set whenever ammo was present, even if neither branch fired.
                    _cooldownTimer = _fireCooldown;
                } else {
                    // No cooldown or trigger lock is set here, so each pull while empty replays
                    // the sound.
                    _noAmmoSound.Play(transform.position);
                }
            }
        }
    }

    public override bool IsAimingAt(Vector3 point) {
        // Counts as aiming when the target lies within 10° of the muzzle's forward.
        return Vector3.Angle(_muzzlePosition.forward, _muzzlePosition.position.To(point)) < 10f;
    }

    public override void ReleaseTrigger() {
        base.ReleaseTrigger();
        _triggerReady = true;
    }

    private void Fire(Vector3 position, Vector3 direction) {
        // Player shots put enemies within _alertDistance on Attack; enemy shots put them only on
        // Investigate.
        SingletonBehaviour<EnemyManager>.Instance.AlertEnemies(position, _alertDistance, HeldByPlayer ? AlertLevel.Attack : AlertLevel.Investigate);

        if (_muzzleFlashPrefab != null && _player == null) {
            Instantiate(_muzzleFlashPrefab, _muzzlePosition.position, _muzzlePosition.rotation * Quaternion.Euler(0f, 0f, Random.Range(0, 360)), transform);
        }

        // Enemy guns never spend ammo. The throwing prompt appears when the player's gun empties,
        // provided the shooting prompt has already been shown.
        if (RequiresAmmo && HeldByPlayer) {
            _ammoStorage.ConsumeAmmo();
            if (!_ammoStorage.HasAmmo && TutorialManager.HasShown(TutorialPrompt.Shooting)) {
                TutorialManager.ShowTutorial(TutorialPrompt.Throwing);
            }
        }
        Instantiate(_projectilePrefab, position, Quaternion.LookRotation(direction));

        if (_player != null) {
            _player.Rig.FireWeapon();
        }

        if (!_isAutomatic) {
            _triggerReady = false;
        }
    }
}
