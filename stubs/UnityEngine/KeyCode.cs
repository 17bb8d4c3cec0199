// Stands in for the Unity engine: UnityEngine.KeyCode, the keys the game reads (the back key is
// Escape on a phone).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27
    }
}
