using System;
using UnityEngine;

/// <summary>
/// Kinematic character controller: movement is integrated by hand in FixedUpdate and pushed through
/// the rigidbody with MovePosition, while the camera is smoothed separately in LateUpdate.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    [Header("Camera")]
    [SerializeField] private float _upwardCameraSmoothing = 10f;
    [SerializeField] private float _downwardCameraSmoothing = 15f;
    [SerializeField] private float _lateralCameraSmoothing = 20f;

    [Header("Lateral Movement")]
    [SerializeField] private float _groundFriction = 8f;
    [SerializeField] private float _groundAcceleration = 60f;
    [SerializeField] private float _maxVelocityGround = 7f;
    [SerializeField] private float _airAcceleration = 20f;
    [SerializeField] private float _maxVelocityAir = 7f;

    [Header("Vertical Movement")]
    [SerializeField] private float _gravityMultiplier = 2.5f;
    [SerializeField] private float _terminalVelocity = 15f;
    [SerializeField] private float _jumpVelocity = 7f;
    [SerializeField] private float _jumpGraceTime = 0.2f;

    [Header("Slopes")]
    [SerializeField] private float _stepHeight = 0.5f;
    [SerializeField] private float _maxStepAngle = 65f;
    [SerializeField] private float _maxJumpAngle = 65f;
    [SerializeField] private float _minSlidingAngle = 45f;
    [SerializeField] private float _maxSlideVelocity = 7f;

    [SerializeField] private LayerMask _collisionMask;

    [SerializeField] private Transform _ghostTransform;

    private Player _player;
    private Rigidbody _rigidbody;
    private Vector3 _inputDirection;
    private Collider _playerCollider;
    private Collider _steppedEdgeCollider;
    private Vector3 _velocity;
    private float _cameraHeight;
    private bool _isGrounded;

    private Vector3 _lastGroundNormal = Vector3.up;
    private RaycastHit[] _raycastHitBuffer = new RaycastHit[64];
    private Collider[] _colliderBuffer = new Collider[64];
    private float _lastGroundedTime = float.NegativeInfinity;
    private float _jumpInputTime = float.NegativeInfinity;
    private float _lastJumpTime = float.NegativeInfinity;
    /// <summary>
    /// Height the camera is held back by after a sudden step up or depenetration; it decays toward
    /// zero so the view eases up instead of snapping.
    /// </summary>
    private float _verticalCameraOffset;
    private float _eyeHeight;

    public bool IsGrounded => _isGrounded;
    public Vector3 Velocity => _velocity;
    public Collider Collider => _playerCollider;

    public const float PLAYER_RADIUS = 0.5f;
    public const float PLAYER_HEIGHT = 2f;

    private const float MAX_CAMERA_DISPLACEMENT = 0.4f;
    private const float DESYNC_TELEPORT_DISTANCE = 3f;

    /// <summary>
    /// Invoked when the player triggers a jump.
    /// </summary>
    public event Action OnJump;

    private byte _teleportIndex;
    private double _lastStateRecievedTime;
    private Vector3 _lastReceivedPosition;
    private Vector3 _lastReceivedVelocity;
    private Vector3 _lastReceivedInputDirection;
    private Quaternion _lastReceivedRotation;

    private void Awake()
    {
        _player = GetComponentInParent<Player>();
        _playerCollider = GetComponentInChildren<Collider>();
        _rigidbody = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        // Eye height is measured once from the scene layout, so the camera must already be placed
        // at eye level relative to this transform when Start runs.
        _eyeHeight = _player.Camera.transform.position.y - transform.position.y;
        _cameraHeight = transform.position.y + _eyeHeight;
    }

    public void Move(Vector3 relativeDirection)
    {
        _inputDirection = relativeDirection;
    }

    public void StopMoving()
    {
        _inputDirection = Vector3.zero;
    }

    public void TryJump()
    {
        // Only the time is recorded; ShouldJumpNow decides later whether the press still counts,
        // which lets a press shortly before landing still jump.
        _jumpInputTime = Time.time;
    }

    private void LateUpdate()
    {
        UpdateCameraPosition();
    }

    private void FixedUpdate()
    {
        SimulateMovement();

        // The parent player follows this body each physics step; the model is reset to local zero
        // so it never drifts from the parent.
        _player.transform.SetPositionAndRotation(transform.position, transform.rotation, true);
        _player.ModelTransform.localPosition = Vector3.zero;
        _player.ModelTransform.localRotation = Quaternion.identity;
    }

    private void SimulateMovement()
    {
        // Speed multiplier applied to both acceleration and top speed, so 1.2 turns a 7 m/s cap
        // into 8.4 m/s.
        float speedMultiplier = 1f;

        // Speed bonus when unarmed or holding a melee weapon
        if (!_player.HasWeapon || _player.Weapon is MeleeWeapon)
        {
            speedMultiplier = 1.2f;
        }

        // Transform the movement input from local to world
        Vector3 direction = transform.TransformDirection(_inputDirection).normalized;

        // Gravity is a constant force applied all at once
        Vector3 gravity = Physics.gravity * _gravityMultiplier;

        // Lateral part of the velocity
        Vector3 velocity = new Vector3(_velocity.x, 0f, _velocity.z);

        if (_isGrounded)
        {
            _lastGroundedTime = Time.time;

            // Apply flat ground friction
            float velocityMagnitude = velocity.magnitude;
            if (velocityMagnitude != 0f)
            {
                // Friction is proportional to speed, so at 7 m/s with friction 8 and a 0.02 s step
                // the speed drops by 1.12; the Max keeps a large step from reversing direction.
                float frictionForce = velocityMagnitude * _groundFriction * Time.deltaTime;
                velocity *= Mathf.Max(velocityMagnitude - frictionForce, 0f) / velocityMagnitude;
            }


            // Lateral movement controlled with input
            velocity = ApplyAcceleration(
                direction,
                velocity,
                _groundAcceleration * speedMultiplier,
                _maxVelocityGround * speedMultiplier);

            // Increase vertical velocity depending on how steep the ground is and how fast the player moves
            Vector3 intendedGroundProjection = (direction - Vector3.Project(direction, _lastGroundNormal)).normalized;
            // Only downhill intent adds vertical speed, which keeps the player pressed to a
            // descending slope instead of launching off it.
            if (intendedGroundProjection.y < 0f)
            {
                velocity.y += intendedGroundProjection.y * velocity.magnitude;
            }
        }
        else
        {
            // Slower movement control in the air
            velocity = ApplyAcceleration(
                direction,
                velocity,
                _airAcceleration * speedMultiplier,
                _maxVelocityAir * speedMultiplier);
        }

        // Set velocity
        _velocity = velocity + new Vector3(0f, _velocity.y, 0f);

        // Jump
        if (ShouldJumpNow())
        {
            _lastJumpTime = Time.time;
            _velocity.y = _jumpVelocity;
            OnJump?.Invoke();
        }
        else
        {
            // Apply gravity, only when not jumping.
            _velocity.y += gravity.y * Time.deltaTime;
        }

        // Ground detection
        _isGrounded = DetectGround(
            transform.position + _velocity * Time.deltaTime,
            out Vector3 groundNormal,
            out float groundHeight,
            out var groundRigidbody,
            out Collider edgeCollider);

        if (_isGrounded)
        {
            _lastGroundNormal = groundNormal;

            // Correct height if is moving into the ground, the player is falling, and the rigidbody is no longer colliding with the ground
            if (groundHeight > transform.position.y + (_velocity.y * Time.deltaTime) && _velocity.y <= 0f)
            {
                _velocity.y = 0f;

                // Step up stairs and slopes, provided that they aren't on top of a moving platform
                float groundAngle = Vector3.Angle(Vector3.up, _lastGroundNormal);
                if (groundAngle <= _maxStepAngle
                    && (groundRigidbody == null || groundRigidbody.IsSleeping()))
                {
                    _steppedEdgeCollider = edgeCollider;
                    // The height gained by the snap is added to the camera offset so the view
                    // rises smoothly instead of jumping with the body.
                    _verticalCameraOffset += groundHeight - (transform.position.y + (_velocity.y * Time.deltaTime));
                    transform.position = new Vector3(transform.position.x, groundHeight, transform.position.z);
                }

                // Make the player slide
                if (groundAngle > _minSlidingAngle && edgeCollider == null)
                {
                    Vector3 projectedGravity = gravity - Vector3.Project(gravity, _lastGroundNormal);
                    // Slide speed scales linearly from zero at the sliding angle to the maximum at
                    // vertical; with 45 and 7, a 67.5 degree slope gives 3.5.
                    float slideAmount = Mathf.Lerp(0f, _maxSlideVelocity, (groundAngle - _minSlidingAngle) / (90f - _minSlidingAngle));
                    _velocity += projectedGravity.normalized * slideAmount;
                }
            }
        }

        // Limit fall speed
        _velocity.y = Mathf.Max(-_terminalVelocity, _velocity.y);

        // Move player
        Vector3 collisionResponse = Vector3.zero;
        Vector3 newPosition = transform.position + _velocity * Time.deltaTime;

        // Iteratively resolve collisions a maximum nubmer of physics solver itertions
        newPosition = ResolveCollisions(newPosition, out collisionResponse);

        _rigidbody.MovePosition(newPosition);
        transform.position = newPosition;

        // Attempt collision responses:
        // Only on the horizontal plane (removed vertical component)
        Vector3 collisionResponseXZ = new Vector3(collisionResponse.x, 0f, collisionResponse.z);
        // How much the input direction lines up with the collision response
        float correctionDot = Vector3.Dot(collisionResponseXZ.normalized, direction);
        // Add the response to the velocity, scaled by that alignment
        _velocity += (collisionResponseXZ * correctionDot * correctionDot) / Time.deltaTime;
    }

    private bool ShouldJumpNow()
    {
        // No jump while still rising, which also blocks a second jump right after the first.
        if (_velocity.y > 0.0f)
        {
            return false;
        }

        // If we've jumped recently, it doesn't count
        if (_lastJumpTime > _jumpInputTime)
        {
            return false;
        }

        // If the jump command has been issued too long ago
        if (Time.time - _jumpInputTime > _jumpGraceTime)
        {
            return false;
        }

        // If we've been off the ground for too long
        if (Time.time - _lastGroundedTime > _jumpGraceTime)
        {
            return false;
        }

        // If we're on a surface too steeply angled to support a jump
        if (Vector3.Angle(Vector3.up, _lastGroundNormal) > _maxJumpAngle)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Acceleration along the input direction is capped so the projected speed never exceeds the
    /// maximum, and the total speed is clamped as well, which also limits speed gained from other
    /// sources.
    /// </summary>
    private Vector3 ApplyAcceleration(Vector3 direction, Vector3 previousVelocity, float acceleration, float maxVelocity)
    {
        float projectedVelocity = Vector3.Dot(previousVelocity, direction);

        // How fast we can accelerate this frame
        float accelerationAmount = acceleration * Time.deltaTime;

        // Cap the amount we can over accelerate to
        if ((projectedVelocity + accelerationAmount) > maxVelocity)
        {
            accelerationAmount = maxVelocity - projectedVelocity;
        }

        return Vector3.ClampMagnitude(previousVelocity + direction * accelerationAmount, maxVelocity);
    }

    private void UpdateCameraPosition()
    {
        // The camera target lags below the body by the step offset, so a fresh step up starts
        // hidden and then eases in.
        float targetCameraHeight = _rigidbody.position.y + _eyeHeight - _verticalCameraOffset;

        // Move camera before death
        if (_player.Health.IsDead)
        {
            _player.Camera.transform.position = MathUtils.Approach(
                _player.Camera.transform.position,
                transform.position + Vector3.up * 0.35f,
                10f);
            return;
        }

        // Height control with smoothing
        if (_cameraHeight > targetCameraHeight)
        {
            // Exponential smoothing with 1 - exp(-k*dt) gives the same result regardless of frame
            // rate.
            _cameraHeight = Mathf.Lerp(_cameraHeight, targetCameraHeight, 1f - Mathf.Exp(-_downwardCameraSmoothing * Time.deltaTime));
        }
        else
        {
            _cameraHeight = targetCameraHeight;
        }
        _verticalCameraOffset = Mathf.Lerp(_verticalCameraOffset, 0f, 1f - Mathf.Exp(-_upwardCameraSmoothing * Time.deltaTime));

        // Clamp
        _cameraHeight = Mathf.Clamp(
            _cameraHeight,
            transform.position.y + _eyeHeight - MAX_CAMERA_DISPLACEMENT,
            transform.position.y + _eyeHeight + MAX_CAMERA_DISPLACEMENT);

        // 2D position control with smoothing
        Vector3 cameraPosition = _player.Camera.transform.position.WithY(0f);
        Vector3 targetPosition = new Vector3(_rigidbody.position.x, 0f, _rigidbody.position.z);
        Vector3 offset = targetPosition - cameraPosition;
        // The lateral camera lag is bounded to the same 0.4 units before smoothing.
        if (offset.magnitude > MAX_CAMERA_DISPLACEMENT)
        {
            cameraPosition = targetPosition - offset.normalized * MAX_CAMERA_DISPLACEMENT;
        }

        cameraPosition = Vector3.Lerp(cameraPosition, targetPosition, 1f - Mathf.Exp(-_lateralCameraSmoothing * Time.deltaTime));

        _player.Camera.transform.position = new Vector3(cameraPosition.x, _cameraHeight, cameraPosition.z);
    }

    private void SnapCameraPosition()
    {
        _verticalCameraOffset = 0f;
        _cameraHeight = transform.position.y + _eyeHeight;
        _player.Camera.transform.position = transform.position.WithY(_cameraHeight);
        _player.Camera.transform.rotation = transform.rotation;
    }

    private bool DetectGround(
        Vector3 center,
        out Vector3 normal,
        out float groundHeight,
        out Rigidbody groundRigidbody,
        out Collider edgeCollider)
    {
        Vector3 hitPosition = center;
        bool grounded = false;
        groundHeight = float.NegativeInfinity;
        normal = Vector3.up;
        groundRigidbody = null;
        edgeCollider = null;

        // Cast boxes in many directions to detect triangle edges that are often missed
        const int NUM_RAYS = 10;
        for (int i = 0; i < NUM_RAYS; i++)
        {
            // Start casting rays slightly above the ground
            Vector3 origin = center + new Vector3(0.0f, _stepHeight + 0.005f, 0.0f);

            // Fan out the casts with rotating orientations to detect edges
            Quaternion boxOrientation = Quaternion.Euler(0f, transform.eulerAngles.y + 18f * (i + 0.5f), 0f);

            Vector3 halfExtents = new Vector3(0.49f, 0.005f, 0.07696902f);
            int hits = Physics.BoxCastNonAlloc(
                origin,
                halfExtents,
                Vector3.down,
                _raycastHitBuffer,
                boxOrientation,
                _stepHeight,
                _collisionMask,
                QueryTriggerInteraction.Ignore);

            for (int j = 0; j < hits; j++)
            {
                var hitInfo = _raycastHitBuffer[j];

                // Detect new ground tile
                if (hitInfo.point.y > groundHeight)
                {
                    // Ignore non-collisions
                    if (hitInfo.distance == 0f && hitInfo.point == Vector3.zero && hitInfo.normal == Vector3.up)
                    {
                        continue;
                    }

                    // Check for collisions before confirming the ground tile.
                    if (!Physics.CheckSphere(new Vector3(hitInfo.point.x, center.y + _stepHeight, hitInfo.point.z), 0.01f, _collisionMask))
                    {
                        groundRigidbody = hitInfo.rigidbody;
                        hitPosition = hitInfo.point;
                        groundHeight = hitInfo.point.y;
                        normal = hitInfo.normal;
                        grounded = true;
                    }
                }
            }
        }

        // Shadow cast to produce finer, smoothed normals
        if (grounded)
        {
            // A short ray over the chosen point returns a finer normal; when it differs from the
            // box normal, the surface is marked as an edge.
            Ray shadowCastRay = new Ray(hitPosition + new Vector3(0.0f, 0.1f, 0.0f), Vector3.down);
            bool shadowCastGround = Physics.Raycast(
                shadowCastRay,
                out RaycastHit shadowCastGroundHitInfo,
                0.2f,
                _collisionMask,
                QueryTriggerInteraction.Ignore);

            if (shadowCastGround && normal != shadowCastGroundHitInfo.normal)
            {
                normal = shadowCastGroundHitInfo.normal;
                edgeCollider = shadowCastGroundHitInfo.collider;
            }
        }

        return grounded;
    }

    private Vector3 ResolveCollisions(Vector3 position, out Vector3 collisionResponse)
    {
        collisionResponse = Vector3.zero;

        // Perform in most cases multiple iterations of collision resolve to handle collisions caused from a resolve
        for (int i = 0; i < Physics.defaultSolverIterations; i++)
        {
            bool collisionFound = false;

            // Multiple hits are needed for full collision checks
            // Also note: 1.5 is just a scalar to make full collision checks at all a range, its a magic number
            int hits = Physics.OverlapSphereNonAlloc(position + new Vector3(0.0f, 1.0f, 0.0f), PLAYER_RADIUS * 3.0f, _colliderBuffer, _collisionMask, QueryTriggerInteraction.Ignore);
            for (int j = 0; j < hits; j++)
            {
                if (!_colliderBuffer[j].gameObject.activeInHierarchy || !_colliderBuffer[j].enabled || _colliderBuffer[j].isTrigger
                    || Physics.GetIgnoreCollision(_colliderBuffer[j], _playerCollider))
                {
                    continue;
                }

                Collider collider = _colliderBuffer[j];

                if (Physics.ComputePenetration(_playerCollider,
                    position + _playerCollider.transform.localPosition, _playerCollider.transform.rotation,
                    collider,
                    collider.transform.position, collider.transform.rotation,
                    out Vector3 depenetration,
                    out float distance))
                {
                    // Sample the hit for a rigidbody. We want to apply a force in the direction of depenetration
                    Rigidbody rigidbody = collider.GetComponentInParent<Rigidbody>();

                    Vector3 response = Vector3.zero;

                    bool onSteppedEdge = collider == _steppedEdgeCollider;

                    if (rigidbody != null)
                    {
                        // Calculate the fraction of the mass this player contributes to the relevant objects
                        float fraction = _rigidbody.mass / (_rigidbody.mass + rigidbody.mass);

                        // Apply the player force to the rigidbody
                        rigidbody.velocity -= depenetration * distance * fraction / Time.deltaTime;

                        // Apply the collision response on the same direction as the original velocity, with the relative mass of the rigidbody
                        response += depenetration * distance * (1f - fraction);
                    }
                    else
                    {
                        response += depenetration * distance;
                    }

                    // Apply the full response
                    if (onSteppedEdge)
                    {
                        // An upward push off the edge just stepped onto also goes into the camera
                        // offset, so that correction is smoothed as well.
                        _verticalCameraOffset += response.y;
                    }
                    position += response;

                    // 'Save' the collision response to redirect velocity
                    collisionResponse += response;
                    collisionFound = true;
                }
            }

            // Early-out min condition
            if (!collisionFound)
            {
                break;
            }
        }

        return position;
    }

    private bool DetectCeiling(Vector3 position)
        {
            // Check for ceiling collisions
            // At a small enough height above the player, fire a bunch of rays to determine if there is something
            int hits = Physics.OverlapSphereNonAlloc(position + new Vector3(0, 1f, 0f), PLAYER_RADIUS + 0.6f, _colliderBuffer, _collisionMask, QueryTriggerInteraction.Ignore);
            for (int j = 0; j < hits; j++)
            {
                if (!_colliderBuffer[j].gameObject.activeInHierarchy || !_colliderBuffer[j].enabled || _colliderBuffer[j].isTrigger)
                {
                    continue;
                }

                if (Physics.ComputePenetration(_playerCollider,
                    position + _playerCollider.transform.localPosition,
                    _playerCollider.transform.rotation,
                    _colliderBuffer[j],
                    _colliderBuffer[j].transform.position,
                    _colliderBuffer[j].transform.rotation,
                    out Vector3 depenetration,
                    out float distance))
                {
                    // Only a push downward counts, meaning something is above the player.
                    if (depenetration.y < 0.0f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    private bool CheckCollision(Vector3 position)
    {
        // At a small enough height above the player, fire a bunch of rays to determine if there is something
        int hits = Physics.OverlapSphereNonAlloc(position + new Vector3(0, 1f, 0f), PLAYER_RADIUS + 0.6f, _colliderBuffer, _collisionMask, QueryTriggerInteraction.Ignore);
        for (int j = 0; j < hits; j++)
        {
            if (!_colliderBuffer[j].gameObject.activeInHierarchy || !_colliderBuffer[j].enabled || _colliderBuffer[j].isTrigger)
            {
                continue;
            }

            if (Physics.ComputePenetration(_playerCollider,
                position + _playerCollider.transform.localPosition,
                _playerCollider.transform.rotation,
                _colliderBuffer[j],
                _colliderBuffer[j].transform.position,
                _colliderBuffer[j].transform.rotation,
                out Vector3 depenetration,
                out float distance))
            {
                return true;
            }
        }
        return false;
    }

    private Vector3 ComputeDepenetration(Vector3 position)
    {
        // At a small enough height above the player, fire a bunch of rays to determine if there is something
        int hits = Physics.OverlapSphereNonAlloc(position + new Vector3(0, 1f, 0f), PLAYER_RADIUS * 3.0f, _colliderBuffer, _collisionMask, QueryTriggerInteraction.Ignore);
        Vector3 totalDepenetration = Vector3.zero;
        for (int j = 0; j < hits; j++)
        {
            if (!_colliderBuffer[j].gameObject.activeInHierarchy || !_colliderBuffer[j].enabled || _colliderBuffer[j].isTrigger)
            {
                continue;
            }

            if (Physics.ComputePenetration(_playerCollider,
                position + _playerCollider.transform.localPosition,
                _playerCollider.transform.rotation,
                _colliderBuffer[j],
                _colliderBuffer[j].transform.position,
                _colliderBuffer[j].transform.rotation,
                out Vector3 depenetration,
                out float distance))
            {
                totalDepenetration += depenetration * distance;
            }
        }

        return totalDepenetration;
    }

    public void Teleport(Vector3 position, Quaternion rotation)
    {
        // The index changes on every teleport and wraps within a byte.
        _teleportIndex = (byte)MathUtils.Wrap(_teleportIndex + 1, 0, 255);

        _lastReceivedPosition = position;
        _lastReceivedRotation = rotation;
        _lastReceivedVelocity = Vector3.zero;
        _lastReceivedInputDirection = Vector3.zero;

        transform.position = position;
        transform.rotation = rotation;
        _player.ModelTransform.position = position;
        _player.ModelTransform.rotation = rotation;

        _velocity = _lastReceivedVelocity;
        _inputDirection = _lastReceivedInputDirection;

        _player.transform.SetPositionAndRotation(position, rotation, true);

        // Teleport snaps the camera so no smoothing trails across the jump.
        SnapCameraPosition();
    }
}
