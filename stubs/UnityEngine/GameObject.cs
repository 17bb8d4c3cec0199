// Stands in for the Unity engine: UnityEngine.GameObject. A new GameObject belongs to the running
// scene (Engine.MakePrefab turns it into a template); its components are kept in the order added.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformCore;
        internal bool template;
        internal long serial;
        private bool activeSelfCore = true;
        private string tagCore = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transformCore = new Transform();
            Attach(transformCore);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return transformCore; }
        }

        public string tag
        {
            get { return tagCore; }
            // Any tag is accepted here, unlike Unity, which throws when the tag is not defined in
            // the project.
            set { tagCore = value; }
        }

        public bool CompareTag(string tag)
        {
            return tagCore == tag;
        }

        public bool activeSelf
        {
            get { return activeSelfCore; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transformCore.parentCore;
                return activeSelfCore && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfCore == value)
                return;
            activeSelfCore = value;
            LifeCycle.RefreshTree(this);
        }

        internal void Attach(Component component)
        {
            component.gameObjectCore = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI")
                UseRectTransform();
            if (type == typeof(RectTransform))
                return transformCore;
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            LifeCycle.Refresh(this);
            return component;
        }

        // UI objects carry a RectTransform in place of the Transform, keeping its place and children.
        internal void UseRectTransform()
        {
            if (transformCore is RectTransform)
                return;
            var rect = new RectTransform();
            rect.CopyFrom(transformCore);
            rect.gameObjectCore = this;
            components[components.IndexOf(transformCore)] = rect;
            transformCore.destroyed = true;
            transformCore = rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T)
                    found.Add((T)(object)c);
            foreach (Transform child in go.transformCore.children)
                Collect(child.gameObject, found);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.tagCore == tag && go.activeInHierarchy)
                    return go;
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return null;
        }
    }
}
