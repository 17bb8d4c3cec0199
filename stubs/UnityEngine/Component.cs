// Stands in for the Unity engine: UnityEngine.Component. Its name is its GameObject's.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectCore;

        public GameObject gameObject
        {
            // Returns the GameObject even after the component or its object is destroyed, unlike
            // Unity, which throws MissingReferenceException.
            get { return gameObjectCore; }
        }

        public Transform transform
        {
            get { return gameObjectCore.transform; }
        }

        internal override string NameCore
        {
            get { return gameObjectCore.name; }
            set { gameObjectCore.name = value; }
        }

        internal override bool IsNullLike
        {
            get { return destroyed || ReferenceEquals(gameObjectCore, null) || gameObjectCore.destroyed; }
        }

        public T GetComponent<T>()
        {
            return gameObjectCore.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObjectCore.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObjectCore.GetComponentsInChildren<T>();
        }
    }
}
