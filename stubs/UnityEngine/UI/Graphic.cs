// Stands in for the Unity engine: UnityEngine.UI.Graphic, the base of Text and Image (nothing is
// drawn): a tint and a material.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }
    }
}
