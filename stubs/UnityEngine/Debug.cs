// Stands in for the Unity engine: UnityEngine.Debug; every message is one line on Engine.Log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Write(message == null ? "Null" : message.ToString());
        }
    }
}
