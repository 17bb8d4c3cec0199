// Stands in for the Unity engine: UnityEngine.RectTransform, the Transform of UI objects. Adding it
// (or any UI component) to a GameObject puts it in place of the plain Transform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }
    }
}
