// Stands in for the Unity engine: UnityEngine.Resources. Load(path) reads
// <Application.dataPath>/Resources/<path>.txt as a TextAsset, or gives null when there is none.
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            var asset = new TextAsset(File.ReadAllText(file));
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }
}
