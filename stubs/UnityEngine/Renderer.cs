// Stand-in for Unity's UnityEngine.Renderer, Material and Texture: they hold the values the game
// sets (material colour and texture); nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_material;

        /// <summary>This renderer's own material (copied from a shared one on first use, as Unity does).</summary>
        public Material material
        {
            get
            {
                if (m_material == null || m_material.m_owner != this)
                {
                    m_material = m_material == null ? new Material() : new Material(m_material);
                    m_material.m_owner = this;
                }
                return m_material;
            }
            set { m_material = value; }
        }
    }

    public class Material : Object
    {
        internal Renderer m_owner;
        Color m_color = Color.white;
        Texture m_mainTexture;

        internal Material()
        {
        }

        internal Material(Material source)
        {
            m_sName = source.m_sName;
            m_color = source.m_color;
            m_mainTexture = source.m_mainTexture;
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public Texture mainTexture
        {
            get { return m_mainTexture; }
            set { m_mainTexture = value; }
        }
    }

    /// <summary>No image data: a placeholder texture is 0 x 0 pixels.</summary>
    public class Texture : Object
    {
        public int width { get; }

        public int height { get; }
    }
}
