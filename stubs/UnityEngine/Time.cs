// Stands in for the Unity engine: UnityEngine.Time. Simulated: each Engine.Step is a frame of
// 0.02 s, and realtimeSinceStartup follows the simulated clock too.
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 0.02f;
        internal static int frame;

        internal static double Now
        {
            get { return frame * (double)FrameTime; }
        }

        public static float deltaTime
        {
            get { return FrameTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)Now; }
        }
    }
}
