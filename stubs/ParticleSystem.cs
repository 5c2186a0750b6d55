// Stand-in for the engine's ParticleSystem: records whether it was stopped; it emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool _stopped;

        // host-facing
        public bool isPlaying => !_stopped;

        public void Stop()
        {
            _stopped = true;
        }
    }
}
