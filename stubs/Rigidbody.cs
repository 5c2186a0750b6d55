// Stand-in for the engine's Rigidbody: velocity and forces that Physics.Simulate moves its transform by.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        // The engine's sleep threshold: mass-normalised kinetic energy below which a body rests.
        private const float SleepEnergy = 0.005f;

        [SerializeField]
        private bool _isKinematic;

        [SerializeField]
        private bool _useGravity = true;

        [SerializeField]
        private float _mass = 1f;

        [SerializeField]
        private float _angularDrag = 0.05f;

        [SerializeField]
        private float _maxAngularVelocity = 7f;

        private Vector3 _velocity;
        private Vector3 _angularVelocity;

        public Vector3 position
        {
            get { return transform.position; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
        }

        /// <summary>As in the engine, a kinematic body keeps no velocity of its own.</summary>
        public Vector3 velocity
        {
            get { return _velocity; }
            set
            {
                if (!_isKinematic)
                {
                    _velocity = value;
                }
            }
        }

        /// <summary>Kept as given; the stand-in does not rotate bodies.</summary>
        public Vector3 angularVelocity
        {
            get { return _angularVelocity; }
            set
            {
                if (!_isKinematic)
                {
                    _angularVelocity = value;
                }
            }
        }

        public bool isKinematic
        {
            get { return _isKinematic; }
            set
            {
                _isKinematic = value;
                if (value)
                {
                    _velocity = Vector3.zero;
                    _angularVelocity = Vector3.zero;
                }
            }
        }

        public bool useGravity
        {
            get { return _useGravity; }
            set { _useGravity = value; }
        }

        public float mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        public float angularDrag
        {
            get { return _angularDrag; }
            set { _angularDrag = value; }
        }

        public float maxAngularVelocity
        {
            get { return _maxAngularVelocity; }
            set { _maxAngularVelocity = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!_isKinematic)
            {
                _velocity += Change(force, mode);
            }
        }

        /// <summary>Without rotation, a force at a position moves the body as the same force at its centre.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!_isKinematic)
            {
                _angularVelocity += Change(torque, mode);
            }
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public bool IsSleeping()
        {
            return _isKinematic || 0.5f * _velocity.sqrMagnitude < SleepEnergy;
        }

        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return amount * (Time.fixedDeltaTime / _mass);
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / _mass;
                default:
                    return amount;
            }
        }
    }
}
