// Stand-in for Unity's renderers (Renderer, MeshRenderer, SpriteRenderer, ParticleSystemRenderer) and TextMesh: inert data holders, nothing is drawn.
namespace UnityEngine
{
    /// <summary>Draws an object: its materials and sorting data.</summary>
    public class Renderer : Component
    {
        [SerializeField]
        private Material[] m_Materials = new Material[0];

        [SerializeField]
        private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        /// <summary>A copy of the material list; assign an array to change it.</summary>
        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;

        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>3D text: the string it shows.</summary>
    public sealed class TextMesh : Component
    {
        [SerializeField]
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
