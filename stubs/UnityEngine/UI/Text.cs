// Stands in for the Unity engine: UnityEngine.UI.Text, a label.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
