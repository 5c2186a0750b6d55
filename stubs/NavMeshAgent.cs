// Stand-in for the engine's NavMeshAgent: each frame it walks its transform along its path at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        [SerializeField]
        private float _speed = 3.5f;

        private bool _isStopped;
        private Vector3[] _corners;
        private int _nextCorner;
        private Vector3 _velocity;

        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        public bool isStopped
        {
            get { return _isStopped; }
            set { _isStopped = value; }
        }

        /// <summary>The last frame's movement per second; zero while stopped or disabled.</summary>
        public Vector3 velocity
        {
            get { return enabled && !_isStopped ? _velocity : Vector3.zero; }
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            return NavMesh.CalculatePath(transform.position, targetPosition, NavMesh.AllAreas, path);
        }

        public bool SetPath(NavMeshPath path)
        {
            Vector3[] corners = path.corners;
            if (corners.Length == 0)
            {
                _corners = null;
                return false;
            }

            // The first corner is where the path starts: the agent heads for the next one.
            _corners = corners;
            _nextCorner = 1;
            return true;
        }

        /// <summary>
        /// The engine's agent speeds up by its acceleration, turns the transform and slows near the
        /// end. This stub moves at full speed from the first frame, straight from corner to corner,
        /// and leaves the rotation alone.
        /// </summary>
        private void Update()
        {
            _velocity = Vector3.zero;
            float deltaTime = Time.deltaTime;
            if (_isStopped || _corners == null || deltaTime <= 0f)
            {
                return;
            }

            Vector3 start = transform.position;
            Vector3 position = start;
            float budget = _speed * deltaTime;
            while (budget > 0f && _nextCorner < _corners.Length)
            {
                Vector3 toCorner = _corners[_nextCorner] - position;
                float distance = toCorner.magnitude;
                if (distance <= budget)
                {
                    position = _corners[_nextCorner];
                    budget -= distance;
                    _nextCorner++;
                }
                else
                {
                    position += toCorner * (budget / distance);
                    budget = 0f;
                }
            }

            if (_nextCorner >= _corners.Length)
            {
                _corners = null;
            }

            transform.position = position;
            _velocity = (position - start) / deltaTime;
        }
    }
}
