// Stands in for the Unity engine: UnityEngine.SystemLanguage, the languages the game tells apart
// (Russian, Ukrainian, Belarusian; English and the rest) and a few others to choose from.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Russian,
        Ukrainian,
        Belarusian,
        German,
        French,
        Spanish,
        Unknown
    }
}
