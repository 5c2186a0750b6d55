// Stand-in for the engine's NavMeshObstacle: it only marks where a carved obstacle would be.
namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
    }
}
