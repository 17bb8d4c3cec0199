// Stands in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed
// object (or a component that belongs to no GameObject) compares equal to null, as in Unity.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get { return NameCore; }
            set { NameCore = value; }
        }

        internal virtual string NameCore
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal virtual bool IsNullLike
        {
            get { return destroyed; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.IsNullLike;
            bool bNull = ReferenceEquals(b, null) || b.IsNullLike;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            if (IsNullLike)
                return "null";
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation);
        }

        // Takes effect at the end of the current frame; outside a frame, at once.
        public static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
                return;
            Engine.Destroy(obj);
        }

        // Scene objects of type T, those on inactive objects too when includeInactive is set.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return Engine.FindObjects(typeof(T), includeInactive).ConvertAll(o => (T)o).ToArray();
        }
    }
}
