// Stand-in for the engine's PhysicMaterial: an asset a collider holds; the stand-in has no friction.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }
}
