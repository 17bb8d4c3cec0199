// Stands in for the Unity engine: UnityEngine.Component. Its name and tag are its GameObject's.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectCore;

        public GameObject gameObject
        {
            get { return gameObjectCore; }
        }

        public Transform transform
        {
            get { return gameObjectCore.transform; }
        }

        public string tag
        {
            get { return gameObjectCore.tag; }
            set { gameObjectCore.tag = value; }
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

        public bool CompareTag(string tag)
        {
            return gameObjectCore.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObjectCore.GetComponent<T>();
        }

        public Component GetComponent(System.Type type)
        {
            return gameObjectCore.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            return gameObjectCore.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectCore.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
