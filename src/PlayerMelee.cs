/*
 * Runs the player's kick. TryAttack starts a coroutine only once the cooldown timer, counted down
 * every frame, has reached zero. The coroutine plays the kick animation, recoil and sound, then
 * waits the animation duration. It then sweeps for 0.3 s, calling Hit each frame with lists that
 * live for the whole kick, so each enemy or body is pushed at most once per kick. At the end it
 * adds camera shake. Hit handles enemies, doors, loose rigidbodies and the end-game phone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMelee : MonoBehaviour
{
    [Header("Balance")]
    [SerializeField] private float _attackRange = 1.5f;
    [SerializeField] private float _damage = 1f;
    [SerializeField] private float _cooldown = 1f;

    [SerializeField] private Animator _legAnimator;
    [SerializeField] private float _animationDuration;

    [SerializeField] private EffectSoundBank _kickSound;
    [SerializeField] private EffectSoundBank _kickImpactSound;

    [SerializeField] private float _enemyKnockback;
    [SerializeField] private float _propKnockback;

    [Header("Camera")]
    [SerializeField] private float _shakeDuration;
    [SerializeField] private float _shakeIntensity;
    [SerializeField] private float _recoil;

    private Player _player;
    private float _cooldownTimer;

    private void Awake()
    {
        _player = GetComponentInParent<Player>();
    }

    public void TryAttack()
    {
        // The timer starts at 0, so the first kick fires at once. With the default 1 s cooldown,
        // later calls are ignored for 1 s. Any value at or below zero allows a kick.
        if (_cooldownTimer <= 0f)
        {
            _cooldownTimer = _cooldown;

            StartCoroutine(AttackRoutine());
        }
    }

    private void Update()
    {
        _cooldownTimer -= Time.deltaTime;
    }

    private void OnDrawGizmosSelected()
    {
    }

    private IEnumerator AttackRoutine()
    {
        _legAnimator.SetTrigger("Kick");
        _player.Camera.CameraShake.AddRecoil(_recoil, float.PositiveInfinity);
        _kickSound.Play();
        yield return new WaitForSeconds(_animationDuration);

        List<Rigidbody> knockedBodies = new List<Rigidbody>();
        List<Enemy> knockedEnemies = new List<Enemy>();
        bool hasHit = false;

        // The timer drops before each Hit, so about 18 frames are checked at 60 fps.
        float timer = 0.3f;
        while (timer > 0f)
        {
            timer -= Time.deltaTime;
            Hit(knockedBodies, knockedEnemies, ref hasHit);
            yield return null;
        }

        _player.Camera.CameraShake.AddShake(_shakeIntensity, _shakeDuration);
    }

    private void Hit(List<Rigidbody> knockedBodies, List<Enemy> knockedEnemies, ref bool hasHit)
    {
        // Each frame casts a 0.5-radius sphere forward from the camera's current pose, along the
        // capsule's direction and length, against the kickable layer mask.
        Capsule3 capsule = new Capsule3(_player.Camera.transform.position, _player.Camera.transform.rotation, _attackRange, 0.5f);
        RaycastHit[] hits = Physics.SphereCastAll(capsule.InnerStartPoint, capsule.Radius, capsule.Direction, capsule.Length, GameManager.ThingsPlayerCanKick);

        for (int i = 0; i < hits.Length; i++)
        {
            EnemyPart enemy = hits[i].collider.GetComponentInParent<EnemyPart>();
            // Duplicates are checked per Enemy, not per EnemyPart, since several parts can belong
            // to one enemy.
            if (enemy != null && !knockedEnemies.Contains(enemy.Enemy))
            {
                // Only hit it if it's not dead
                if (enemy.Enemy.Health.IsAlive == true)
                {
                    Weapon weapon = enemy.Enemy.Weapon;
                    PlayerManager.LocalPlayer.Camera.Blood.SpawnBlood(hits[i].point, _player.Camera.transform.forward);
                    enemy.Enemy.Health.TakeDamage(_damage);

                    // An empty-handed player takes the enemy's weapon. PickupWeapon still checks
                    // CanBePickedUp.
                    if (weapon != null && PlayerManager.LocalPlayer.HasWeapon == false)
                    {
                        PlayerManager.LocalPlayer.PickupWeapon(weapon);
                    }
                }

                // hasHit is passed by ref across frames, so this impact sound plays at most once
                // per kick.
                if (hasHit == false)
                {
                    _kickImpactSound.Play();
                    hasHit = true;
                }

                enemy.Body.AddForceAtPosition(_enemyKnockback * _player.Camera.transform.forward, hits[i].point, ForceMode.Impulse);

                knockedEnemies.Add(enemy.Enemy);
            }

            Door door = hits[i].collider.GetComponentInParent<Door>();
            if (door != null && !knockedBodies.Contains(door.Body))
            {
                // The first hit explodes the door and records its body, so later frames of the
                // same kick skip it. A door already exploded before this kick is broken if
                // CanBreak.
                if (door.HasExploded == false)
                {
                    door.Explode(_player.Rigidbody.transform.forward);
                    knockedBodies.Add(door.Body);
                }
                else if (door.CanBreak)
                {
                    door.Break();
                }
            }
            
            if (GameManager.ThingsPlayerCanKick.Contains(hits[i].collider.gameObject.layer) == true)
            {
                Rigidbody rigidbody = hits[i].collider.gameObject.GetComponentInParent<Rigidbody>();
                // Each rigidbody is pushed once per kick, along the camera's forward at the hit
                // point.
                if (rigidbody != null && !knockedBodies.Contains(rigidbody) == true)
                {
                    if (hasHit == false)
                    {
                        _kickImpactSound.Play();
                        hasHit = true;
                    }

                    knockedBodies.Add(rigidbody);
                    rigidbody.AddForceAtPosition(_player.Camera.transform.forward * _propKnockback, hits[i].point, ForceMode.Impulse);
                }

                // The phone plays the impact sound itself and is answered on every hit, regardless
                // of hasHit.
                GameEndPhone phone = hits[i].collider.gameObject.GetComponentInParent<GameEndPhone>();
                if (phone != null)
                {
                    _kickImpactSound.Play();
                    phone.Answer();
                }
            }
        }
    }
}
