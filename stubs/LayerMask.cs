// Stand-in for the engine's LayerMask: a bit per layer, converting to and from int.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int _mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask._mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask._mask = intVal;
            return mask;
        }
    }
}
