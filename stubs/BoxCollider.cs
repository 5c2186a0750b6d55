// Stand-in for the engine's BoxCollider: a box of size around center, in its transform.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 _center = Vector3.zero;

        [SerializeField]
        private Vector3 _size = Vector3.one;

        public Vector3 center
        {
            get { return _center; }
            set { _center = value; }
        }

        public Vector3 size
        {
            get { return _size; }
            set { _size = value; }
        }

        internal override PhysicsShape GetShape(Vector3 position, Quaternion rotation)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 worldCenter = position + rotation * Scaled(_center, scale);
            Vector3 halfExtents = AbsScale(Scaled(_size, scale)) * 0.5f;
            return PhysicsShape.Box(worldCenter, rotation, halfExtents);
        }
    }
}
