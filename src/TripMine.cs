using UnityEngine;

public class TripMine : MonoBehaviour, IDestroyWhenKilled {

    [SerializeField]
    private Material _armedLightMaterial;

    [SerializeField]
    private Renderer _lightRenderer;

    [SerializeField]
    private float _armDelay;

    [SerializeField]
    private float _detonationRange;

    [SerializeField]
    private float _detonationConeAngle = 45f;

    /// <summary>
    /// Detonation checks default to layer 19 only.
    /// </summary>
    [SerializeField]
    private LayerMask _detonationLayers = default(LayerMask).With(19);

    private float _armTimer;
    private bool _isArmed;

    private Health _health;

    private void Awake() {
        _health = GetComponent<Health>();
        // The arm countdown begins at the full delay.
        _armTimer = _armDelay;
    }

    private void Update() {
        if (!_isArmed) {
            _armTimer -= Time.deltaTime;
            if (_armTimer <= 0f) {
                _isArmed = true;
                _lightRenderer.material = _armedLightMaterial;
            }
            return;
        }

        // Anything on the detonation layers in range and inside the cone round the forward sets
        // the mine off by killing it, so its IKillable parts explode and it is destroyed.
        foreach (Collider collider in Physics.OverlapSphere(transform.position, _detonationRange, _detonationLayers)) {
            if (Vector3.Angle(transform.forward, collider.ClosestPoint(transform.position) - transform.position) <= _detonationConeAngle) {
                _health.TakeDamage(_health.CurrentHealth);
                return;
            }
        }
    }
}
