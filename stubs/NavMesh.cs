// Stand-in for the engine's NavMesh: all floor is walkable, so samples stay put and paths run straight.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = sourcePosition;
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.SetCorners(new Vector3[] { sourcePosition, targetPosition }, NavMeshPathStatus.PathComplete);
            return true;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathInvalid = 2
    }

    public class NavMeshPath
    {
        private Vector3[] _corners = new Vector3[0];

        /// <summary>A copy of the path's corners, as the engine gives.</summary>
        public Vector3[] corners
        {
            get { return (Vector3[])_corners.Clone(); }
        }

        public NavMeshPathStatus status { get; private set; } = NavMeshPathStatus.PathInvalid;

        internal void SetCorners(Vector3[] corners, NavMeshPathStatus pathStatus)
        {
            _corners = corners;
            status = pathStatus;
        }
    }
}
