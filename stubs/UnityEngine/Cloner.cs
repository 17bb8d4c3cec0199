// Stands in for the Unity engine: what Instantiate does. The whole hierarchy is cloned with every
// component; components are constructed fresh and only their serialized fields (public, or with
// [SerializeField]) are copied. References into the original hierarchy are pointed at the clone's
// counterparts, also inside arrays, List<>s and [Serializable] class instances (which are deep
// copied). Listeners on a UnityEvent whose target is inside the hierarchy are bound to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            // An Object that is neither a GameObject nor a Component, such as a Font, leaves
            // source null here, so the next steps throw a NullReferenceException, while Unity's
            // Instantiate makes a copy of such an object as well.
            if (source == null && original is Component)
                source = ((Component)original).gameObject;

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), typeof(Component), map, 0);
            Transform t = root.transform;
            if (position.HasValue)
                t.position = position.Value;
            if (rotation.HasValue)
                t.rotation = rotation.Value;
            LifeCycle.RefreshTree(root);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            if (!source.activeSelf)
                go.SetActive(false);
            if (source.transform is RectTransform)
                go.UseRectTransform();
            Transform from = source.transform;
            Transform to = go.transform;
            to.localPositionCore = from.localPositionCore;
            to.localRotationCore = from.localRotationCore;
            to.localScaleCore = from.localScaleCore;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.Reparent(to, false);
            }
            return go;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type, Type stop)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                        continue;
                    if (Serializable(f.FieldType))
                        yield return f;
                }
            }
        }

        private static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(type, stop))
                f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, depth));
        }

        private static bool Plain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string)
                || (type.IsValueType && type.Assembly == typeof(Object).Assembly);
        }

        private static bool Serializable(Type type)
        {
            if (Plain(type) || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type))
                return true;
            if (type.IsArray)
                return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(type.GetGenericArguments()[0]);
            return type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                && !type.IsAbstract && !type.IsInterface
                && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericTypeDefinition;
        }

        private static object Copy(object value, Type type, Dictionary<object, object> map, int depth)
        {
            // A null array, List<> or [Serializable] class field stays null in the clone in this
            // stub, while Unity's serializer, which has no null for these, gives the clone an
            // empty array or list or a default-built instance.
            if (value == null || Plain(type))
                return value;
            object mapped;
            if (value is Object)
                return map.TryGetValue(value, out mapped) ? mapped : value;
            var unityEvent = value as UnityEventBase;
            if (unityEvent != null)
                return unityEvent.CloneWith(target => map.TryGetValue(target, out mapped) ? mapped : target);
            if (depth >= MaxDepth)
                return null;
            if (type.IsArray)
            {
                var from = (Array)value;
                Type element = type.GetElementType();
                Array to = Array.CreateInstance(element, from.Length);
                for (int i = 0; i < from.Length; i++)
                    to.SetValue(Copy(from.GetValue(i), element, map, depth + 1), i);
                return to;
            }
            if (value is IList)
            {
                Type element = type.GetGenericArguments()[0];
                var to = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    to.Add(Copy(item, element, map, depth + 1));
                return to;
            }
            object copy = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                ? RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            CopyFields(value, copy, type, null, map, depth + 1);
            return copy;
        }
    }
}
