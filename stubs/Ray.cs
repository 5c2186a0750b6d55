// Stand-in for the engine's Ray: an origin and a unit direction.

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _origin;
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            _origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return _origin; }
        }

        // Always unit length (zero when given zero), as the engine keeps it.
        public Vector3 direction
        {
            get { return _direction; }
        }
    }
}
