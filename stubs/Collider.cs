// Stand-in for the engine's Collider: the base of the box, sphere and capsule shapes that physics sees.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField]
        private bool _enabled = true;

        [SerializeField]
        private bool _isTrigger;

        [SerializeField]
        private PhysicMaterial _sharedMaterial;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public bool isTrigger
        {
            get { return _isTrigger; }
            set { _isTrigger = value; }
        }

        public PhysicMaterial sharedMaterial
        {
            get { return _sharedMaterial; }
            set { _sharedMaterial = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>The point on this collider nearest to position; position itself when inside.</summary>
        public Vector3 ClosestPoint(Vector3 position)
        {
            return PhysicsGeometry.ClosestPoint(GetShape(), position);
        }

        /// <summary>The shape in world space where its transform is.</summary>
        internal PhysicsShape GetShape()
        {
            return GetShape(transform.position, transform.rotation);
        }

        /// <summary>The shape in world space as if its transform had this position and rotation.</summary>
        internal abstract PhysicsShape GetShape(Vector3 position, Quaternion rotation);

        internal static Vector3 Scaled(Vector3 value, Vector3 scale)
        {
            return new Vector3(value.x * scale.x, value.y * scale.y, value.z * scale.z);
        }

        internal static Vector3 AbsScale(Vector3 scale)
        {
            return new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
        }
    }
}
