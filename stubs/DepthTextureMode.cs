// Stand-in for the engine's DepthTextureMode: which depth textures a camera would make.
using System;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }
}
