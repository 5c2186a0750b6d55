/*
 * Plays footstep, landing and jump sounds from the movement component's grounded flag, velocity
 * and jump event. Footsteps repeat on a random cooldown while the player moves on the ground.
 * Landing needs last frame's state, which is stored at the end of each Update.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
    [SerializeField] private FloatRange _footStepCooldown;
    [SerializeField] private float _footstepVelocityThreshold;
    [SerializeField] private EffectSoundBank _footstepSound;
    [SerializeField] private EffectSoundBank _landingSound;
    [SerializeField] private EffectSoundBank _jumpSound;
    [SerializeField] private float _landingVelocityThreshold;

    private float _footStepTimer;
    private PlayerMovement _playerMovement;

    private float _lastVerticalVelocity;
    private bool _wasGrounded;

    private void Awake()
    {
        _playerMovement = GetComponentInChildren<PlayerMovement>();

        _playerMovement.OnJump += () =>
        {
            _jumpSound.Play();
        };
    }

    private void Update()
    {
        // Footstep logic
        if (_playerMovement.IsGrounded && _playerMovement.Velocity.ToVector2XZ().sqrMagnitude > _footstepVelocityThreshold * _footstepVelocityThreshold)
        {
            // The squared speed is compared with the squared threshold, so no square root is
            // needed.
            _footStepTimer -= Time.deltaTime;
            if (_footStepTimer < 0.0f)
            {
                _footstepSound.Play();
                _footStepTimer = _footStepCooldown.ChooseRandom();
            }
        }
        else
        {
            // Standing still or being airborne rearms a full random cooldown, so the first step
            // after starting to move waits one cooldown.
            _footStepTimer = _footStepCooldown.ChooseRandom();
        }

        // Landing
        if (!_wasGrounded
            && _playerMovement.IsGrounded
            && _lastVerticalVelocity < -_landingVelocityThreshold)
        {
            // This only fires on the frame grounded turns true after a fall faster than the
            // threshold.
            _landingSound.Play();
        }

        // These are saved after the checks, so the next frame compares against this frame.
        _wasGrounded = _playerMovement.IsGrounded;
        _lastVerticalVelocity = _playerMovement.Velocity.y;
    }
}
