// Stands in for the Unity engine: UnityEngine.Handheld, the phone; Vibrate logs "Vibrate".
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            Engine.Write("Vibrate");
        }
    }
}
