// Stand-in for Unity's Renderer and MeshRenderer: nothing is drawn; enabled and the material are kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [System.NonSerialized] bool instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>The material as assigned (after a read of material, this renderer's own copy).</summary>
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }

        /// <summary>This renderer's own material: first read copies the shared one (or makes a default), as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { m_Material = m_Material != null ? new Material(m_Material) : new Material(); instanced = true; }
                return m_Material;
            }
            set { m_Material = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }
}
