// Stand-in for the engine's SphereCollider: a sphere of radius around center, in its transform.
namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField]
        private Vector3 _center = Vector3.zero;

        [SerializeField]
        private float _radius = 0.5f;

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

        internal override PhysicsShape GetShape(Vector3 position, Quaternion rotation)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 abs = AbsScale(scale);
            Vector3 worldCenter = position + rotation * Scaled(_center, scale);
            float worldRadius = Mathf.Abs(_radius) * Mathf.Max(abs.x, Mathf.Max(abs.y, abs.z));
            return PhysicsShape.Capsule(worldCenter, worldCenter, worldRadius);
        }
    }
}
