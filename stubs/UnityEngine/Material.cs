// Stands in for the Unity engine: UnityEngine.Material, a shader to draw with (nothing is drawn, so
// the shader is not kept).
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader)
        {
        }
    }
}
