/*
 * Controls a kickable door between two rooms. Awake finds the door's rigidbody and colliders and
 * the rooms on either side of it. Explode runs only once: it joins the two rooms' networks, tells
 * both rooms they are open, alerts nearby enemies, removes the nav obstacle and launches the door
 * body. After a short delay, Break becomes available; it swaps the intact door model for the
 * broken one and can run only once.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    #region Editor Fields

    [SerializeField]
    private float _explodeForce;

    [SerializeField]
    private float _explodeRotation;

    [SerializeField]
    private Collider[] _frameColliders;

    [SerializeField]
    private PhysicMaterial _doorFriction;

    [SerializeField]
    private float _alertRadius;

    [SerializeField]
    private EffectSoundBank _explodeSound;

    [SerializeField]
    private ImpactSoundBank _breakSound;

    [SerializeField]
    private GameObject _fixedDoor;

    [SerializeField]
    private GameObject _brokenDoor;

    [SerializeField]
    private UnityEngine.AI.NavMeshObstacle _obstacle;

    #endregion

    #region Private Fields

    private Rigidbody _rigidbody;
    private Collider[] _doorColliders;

    private Room _firstRoom;
    private Room _secondRoom;

    private bool _canBreak;

    #endregion

    #region Public Properties

    public bool HasExploded => _hasExploded;
    private bool _hasExploded;

    public Rigidbody Body
    {
        get { return _rigidbody; }
    }

    public bool CanBreak
    {
        get { return _canBreak; }
    }

    #endregion

    #region MonoBehaviour Methods & Static Helpers

    private void Awake()
    {
        _rigidbody = GetComponentInChildren<Rigidbody>();
        _doorColliders = _rigidbody.GetComponentsInChildren<Collider>();
        // Stops the door's own colliders from colliding with the frame, so the door can sit inside
        // the frame without physics pushing them apart.
        _doorColliders.IgnoreCollisions(_frameColliders, true);

        // The rooms are looked up at points 0.25 units in front of and behind the door. Either
        // result can be null if no room contains that point, which is why Explode checks each one
        // separately.
        _firstRoom = SingletonBehaviour<RoomManager>.Instance.GetRoom(transform.position + transform.forward * 0.25f);
        _secondRoom = SingletonBehaviour<RoomManager>.Instance.GetRoom(transform.position - transform.forward * 0.25f);
    }

    #endregion

    #region Public API

    public void Break()
    {
        // This is false until Explode's delayed callback sets it, and it is cleared again after
        // the first break, so calling Break early or twice does nothing.
        if (_canBreak)
        {
            _breakSound.Play(transform.position, 5f);

            Destroy(_rigidbody);
            _brokenDoor.SetActive(true);
            _fixedDoor.SetActive(false);

            _canBreak = false;
        }
    }

    public void Explode(Vector3 direction)
    {
        if (_hasExploded) return;
        _hasExploded = true;

        TutorialManager.DismissPrompt(TutorialPrompt.Kicking);

        if (_firstRoom != null && _secondRoom != null)
        {
            // When a door is blown open, the rooms on both sides become one network. The check
            // skips the merge when both rooms already share a network.
            if (_firstRoom.Network != _secondRoom.Network)
            {
                _firstRoom.Network.Combine(_secondRoom.Network);
            }
        }

        if (_firstRoom != null)
        {
            _firstRoom.Open();
        }

        if (_secondRoom != null)
        {
            _secondRoom.Open();
        }

        _explodeSound.Play(transform.position);

        EnemyManager.Instance.AlertEnemies(transform.position, _alertRadius, AlertLevel.Curious);

        // Removing the obstacle lets agents path through the doorway from now on.
        Destroy(_obstacle);

        var forward = _rigidbody.transform.forward;

        // The push is snapped to whichever of the door's forward or -forward axes is closer to it
        // by angle, and direction.WithY(0) is then added. For example, with forward (0,0,1) and a
        // push of (0,0,-1), the angles are 180 and 0, so -forward is chosen.
        direction = ((Vector3.Angle(direction, forward) < Vector3.Angle(direction, -forward)) ? forward : -forward) + direction.WithY(0);
        direction.Normalize();

        _rigidbody.isKinematic = false;

        // A small upward bias of 0.1 is added before normalizing, so the door lifts a little as it
        // flies.
        _rigidbody.AddForce(_explodeForce * (direction + new Vector3(0, 0.1f, 0)).normalized, ForceMode.VelocityChange);

        _rigidbody.AddTorque((Random.insideUnitCircle.WithY(0).normalized * Random.Range(0.5f, 1.0f) * _explodeRotation), ForceMode.VelocityChange);

        // Friction is applied and breaking is enabled only 0.2 s after the launch.
        this.InvokeDelayed(() =>
        {
            for (int i = 0; i < _doorColliders.Length; i++)
            {
                _doorColliders[i].sharedMaterial = _doorFriction;
            }

            _canBreak = true;
        }, 0.2f);
    }

    #endregion

    #region Unity Editor 

    private void OnDrawGizmos()
    {
    }

    private void OnDrawGizmosSelected()
    {
    }

    #endregion
}
