// Stands in for the Unity engine: UnityEngine.SystemLanguage, the languages the game tells apart
// (Russian, Ukrainian, Belarusian; English and the rest, such as German).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Russian,
        Ukrainian,
        Belarusian,
        German
    }
}
