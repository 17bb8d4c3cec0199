// Stands in for the Unity engine: UnityEngine.Font, a name only.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
