// Stand-in for the engine's Light: a component the scripts only hold a reference to; it lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }
}
