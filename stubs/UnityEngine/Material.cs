// Stands in for the Unity engine: UnityEngine.Material, a shader to draw with (nothing is drawn).
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
    }
}
