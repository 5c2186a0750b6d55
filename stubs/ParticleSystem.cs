// Stand-in for the engine's ParticleSystem: records whether it was stopped; it emits nothing.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool _stopped;

        // host-facing
        public bool isPlaying => !_stopped;

        public void Stop()
        {
            _stopped = true;
        }
    }
}
