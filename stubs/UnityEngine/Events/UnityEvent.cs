// Stands in for the Unity engine: UnityEngine.Events.UnityEvent, e.g. Button.onClick. Invoke calls
// the listeners in the order they were added; an exception goes to the caller, as in Unity.
namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}
