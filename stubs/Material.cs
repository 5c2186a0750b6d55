// Stand-in for the engine's Material: a named asset that renderers hold; no shader, no properties.
namespace UnityEngine
{
    public class Material : Object
    {
        // host-facing: the engine makes materials from a shader; here a blank one is made by name.
        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
        }
    }
}
