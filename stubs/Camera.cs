// Stand-in for the engine's Camera: holds whether it is on and its depth texture mode; it renders nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }
    }
}
