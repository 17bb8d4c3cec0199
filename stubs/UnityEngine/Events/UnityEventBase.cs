// Stands in for the Unity engine: UnityEngine.Events.UnityEventBase, the listener list of an event.
// Instantiate copies it like the listeners set in the editor: a listener whose target is inside
// the cloned hierarchy is bound to the clone's counterpart.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();

        internal UnityEventBase CloneWith(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate listener in listeners)
            {
                object target = listener.Target;
                object mapped = target == null ? null : remap(target);
                copy.listeners.Add(ReferenceEquals(mapped, target)
                    ? listener
                    : Delegate.CreateDelegate(listener.GetType(), mapped, listener.Method));
            }
            return copy;
        }
    }
}
