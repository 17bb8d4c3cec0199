// Stands in for the Unity engine: UnityEngine.MonoBehaviour, the base of the game's scripts. The
// engine finds their Awake, OnEnable, Start, Update, FixedUpdate and OnMouse* methods by
// name (private ones too); see LifeCycle.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;

        // As in Unity, a coroutine can only start on an active object; it runs at once up to its
        // first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (IsNullLike || gameObjectCore.template || !gameObjectCore.activeInHierarchy)
            {
                Engine.Write("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutine.StopAll(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
