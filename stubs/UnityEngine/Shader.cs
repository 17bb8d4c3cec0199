// Stands in for the Unity engine: UnityEngine.Shader, a name only; Find makes one by that name.
namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            var shader = new Shader();
            shader.name = name;
            return shader;
        }
    }
}
