// Stand-in for the engine's UI Image: a Graphic with a colour; no sprite is drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
    }
}
