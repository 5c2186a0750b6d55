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
}
