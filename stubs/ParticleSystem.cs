// Stand-in for the engine's ParticleSystem: it emits nothing, so Stop has nothing to stop.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Stop()
        {
        }
    }
}
