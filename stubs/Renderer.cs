// Stand-in for the engine's Renderer: holds the material it would draw with; it draws nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material m_Material;

        [NonSerialized] private bool _instanced;

        public Material sharedMaterial
        {
            get => m_Material;
            set
            {
                m_Material = value;
                _instanced = false;
            }
        }

        // As in the engine, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (!_instanced && m_Material != null)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    _instanced = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                _instanced = true;
            }
        }
    }
}
