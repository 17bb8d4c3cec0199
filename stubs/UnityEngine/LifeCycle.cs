// Stands in for the Unity engine: the calls it makes on the game's MonoBehaviours. Awake (then
// OnEnable) when an object is first active, OnEnable again as it is switched on, Start before
// the first Update (an IEnumerator Start runs as a coroutine), Update and FixedUpdate each frame,
// and messages such as OnMouseDown. Methods are found by name, private ones included. An exception
// from any of them is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class LifeCycle
    {
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods =
            new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        private static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo method;
            if (methods.TryGetValue(key, out method))
                return method;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            methods[key] = method;
            return method;
        }

        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo method = Find(target.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return null;
            }
        }

        internal static void LogException(Exception ex)
        {
            Engine.Write("Exception: " + ex);
        }

        // Sends a message to every enabled MonoBehaviour of an object.
        internal static void Send(GameObject go, string name)
        {
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && mb.enabled && go.activeInHierarchy)
                    Call(mb, name);
            }
        }

        private static bool Live(GameObject go)
        {
            return !go.destroyed && !go.template && !Engine.building;
        }

        internal static void RefreshTree(GameObject go)
        {
            Refresh(go);
            foreach (Transform child in go.transformCore.children.ToArray())
                RefreshTree(child.gameObject);
        }

        // Brings the behaviours of one object in line with its active state.
        internal static void Refresh(GameObject go)
        {
            if (!Live(go))
                return;
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed)
                    continue;
                if (go.activeInHierarchy)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                    if (mb.enabled && !mb.enableCalled && go.activeInHierarchy && !go.destroyed)
                    {
                        mb.enableCalled = true;
                        Call(mb, "OnEnable");
                    }
                }
                else
                {
                    mb.enableCalled = false;
                    Coroutine.StopAll(mb);
                }
            }
        }

        private static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy && Live(mb.gameObject);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour)
                            list.Add((MonoBehaviour)c);
            return list;
        }

        // Every pending Start, including those of objects that other Starts create.
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (mb.started || !Running(mb))
                        continue;
                    mb.started = true;
                    any = true;
                    var routine = Call(mb, "Start") as IEnumerator;
                    if (routine != null)
                        mb.StartCoroutine(routine);
                }
            }
        }

        internal static void RunUpdates(string name)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb))
                    Call(mb, name);
        }
    }
}
