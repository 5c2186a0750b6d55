// Stand-in for the engine's AudioMixer: an asset that keeps the named values set on it; it mixes nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        // host-facing: the engine loads mixers as assets; here the host makes one by name.
        public AudioMixer(string mixerName)
        {
            name = mixerName;
        }

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }
}
