// Stands in for the Unity engine: UnityEngine.TextAsset, a text file loaded through Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
