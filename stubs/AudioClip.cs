// Stand-in for the engine's AudioClip: a named, silent sound asset with a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float _length;

        private AudioClip()
        {
        }

        public float length => _length;

        // host-facing: the host makes silent clips of a given length.
        public static AudioClip Create(string name, float length)
        {
            return new AudioClip { name = name, _length = length };
        }
    }
}
