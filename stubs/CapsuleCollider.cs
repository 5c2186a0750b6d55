// Stand-in for the engine's CapsuleCollider: a capsule along its transform's y axis.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        [SerializeField]
        private Vector3 _center = Vector3.zero;

        [SerializeField]
        private float _radius = 0.5f;

        [SerializeField]
        private float _height = 2f;

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }

        public float radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public float height
        {
            get { return _height; }
            set { _height = value; }
        }

        internal override PhysicsShape GetShape(Vector3 position, Quaternion rotation)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 abs = AbsScale(scale);
            Vector3 worldCenter = position + rotation * Scaled(_center, scale);
            float worldRadius = Mathf.Abs(_radius) * Mathf.Max(abs.x, abs.z);
            float halfSegment = Mathf.Max(Mathf.Abs(_height) * abs.y * 0.5f - worldRadius, 0f);
            // The capsule is always along the local y axis, where the engine's CapsuleCollider has
            // a direction property that can pick x or z.
            Vector3 axis = rotation * Vector3.up * halfSegment;
            return PhysicsShape.Capsule(worldCenter - axis, worldCenter + axis, worldRadius);
        }
    }
}
