// Stands in for the Unity engine: UnityEngine.Sprite, a picture cut from a texture (nothing is
// drawn, so the texture is not kept).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite();
        }
    }
}
