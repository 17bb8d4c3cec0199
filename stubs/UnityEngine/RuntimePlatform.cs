// Stands in for the Unity engine: UnityEngine.RuntimePlatform, the platforms the game asks about.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }
}
