// Stand-in for the engine's Animator: keeps the parameters it is given and reports its entry state; no state machine runs.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // host-facing: the state every layer starts in (and, with no state machine, stays in).
        public string EntryState;

        // Runtime state, not copied by Instantiate.
        [NonSerialized] private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        [NonSerialized] private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        [NonSerialized] private readonly HashSet<string> _triggers = new HashSet<string>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public void SetTrigger(string name)
        {
            _triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            _triggers.Remove(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(string.IsNullOrEmpty(EntryState) ? 0 : StringToHash(EntryState));
        }

        // A CRC-32 of the name's UTF-8 bytes: the same name always gives the same hash.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return unchecked((int)~crc);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly int _shortNameHash;

        internal AnimatorStateInfo(int shortNameHash)
        {
            _shortNameHash = shortNameHash;
        }

        public int shortNameHash => _shortNameHash;
    }
}
