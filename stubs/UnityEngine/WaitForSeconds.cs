// Stands in for the Unity engine: UnityEngine.WaitForSeconds; a coroutine yielding it resumes once
// that much simulated time has passed.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
