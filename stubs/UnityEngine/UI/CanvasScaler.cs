// Stands in for the Unity engine: UnityEngine.UI.CanvasScaler; only the reference resolution is kept.
namespace UnityEngine.UI
{
    public class CanvasScaler : MonoBehaviour
    {
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800, 600);

        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }
    }
}
