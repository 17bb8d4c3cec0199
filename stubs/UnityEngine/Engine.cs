// Stands in for the Unity engine: its player loop and scene loading, driven by the host (the start
// and the tests) through this class; the game's scripts never call it. A frame (Step) is 0.02 s of
// simulated time: mouse dispatch, pending Starts, Update, FixedUpdate, coroutines, destroys, then a
// scene load asked for during the frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> templates = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        private static TextWriter log;
        private static string pendingScene;
        private static long serials;
        private static bool deferring;
        private static bool wasHeld;
        private static GameObject mouseTarget;
        internal static bool building;

        // Where every log line goes: Debug.Log, sounds, URLs opened, vibration, quit, exceptions.
        public static TextWriter Log
        {
            get { return log ?? Console.Out; }
            set { log = value; }
        }

        public static bool QuitRequested { get; internal set; }

        // Every scene object (not the templates), in creation order.
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(go => !go.destroyed).ToList(); }
        }

        internal static void Write(string line)
        {
            Log.WriteLine(line);
        }

        internal static void Register(GameObject go)
        {
            go.serial = ++serials;
            objects.Add(go);
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered.");
            // Called outside a frame, the new scene is built at once; called inside Step, it is
            // built at the end of that Step, whereas Unity's SceneManager.LoadScene always loads
            // the scene in the next frame.
            pendingScene = name;
            if (!deferring)
                RunPendingLoad();
        }

        // Drops the scene (templates too), builds the new one with life-cycle calls held back, then
        // gives every active behaviour its Awake and OnEnable in creation order.
        private static void RunPendingLoad()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                DropAll();
                building = true;
                try
                {
                    scenes[name]();
                }
                finally
                {
                    building = false;
                }
                deferring = true;
                try
                {
                    for (int i = 0; i < objects.Count; i++)
                        LifeCycle.Refresh(objects[i]);
                    DestroyPending();
                }
                finally
                {
                    deferring = false;
                }
            }
        }

        private static void DropAll()
        {
            foreach (GameObject go in objects.Concat(templates))
                MarkDestroyed(go);
            objects.Clear();
            templates.Clear();
            pendingDestroy.Clear();
            Coroutine.running.Clear();
            mouseTarget = null;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
        }

        private static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transformCore.children)
                Subtree(child.gameObject, into);
        }

        internal static void Destroy(Object obj)
        {
            // Outside a frame the object goes at once; Unity always holds destruction back until
            // after the current Update loop.
            if (deferring)
                pendingDestroy.Add(obj);
            else
                DestroyNow(obj);
        }

        private static void DestroyPending()
        {
            foreach (Object obj in pendingDestroy.ToList())
                DestroyNow(obj);
            pendingDestroy.Clear();
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            // Destroying a component, not a GameObject, does nothing in this stub, while Unity
            // removes that component from its GameObject.
            var go = obj as GameObject;
            if (go != null)
            {
                var tree = new List<GameObject>();
                Subtree(go, tree);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList())
                        if (c is MonoBehaviour && !g.template)
                            Coroutine.StopAll((MonoBehaviour)c);
                go.transform.Reparent(null, false);
                foreach (GameObject g in tree)
                {
                    // No OnDisable or OnDestroy reaches the destroyed behaviours here, unlike
                    // Unity, which sends both.
                    MarkDestroyed(g);
                    objects.Remove(g);
                    templates.Remove(g);
                }
            }
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !(includeInactive || go.activeInHierarchy))
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found;
        }

        // The nearest enabled collider under a world point: smallest z, then the newest object.
        internal static Collider2D ColliderAt(Vector2 point)
        {
            Collider2D best = null;
            float bestZ = 0;
            foreach (GameObject go in objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    var collider = c as Collider2D;
                    if (ReferenceEquals(collider, null) || !collider.enabled || !collider.OverlapPoint(point))
                        continue;
                    float z = go.transform.position.z;
                    if (ReferenceEquals(best, null) || z <= bestZ)
                    {
                        best = collider;
                        bestZ = z;
                    }
                }
            }
            return best;
        }

        private static void DispatchMouse()
        {
            if (Input.down)
            {
                Collider2D hit = ColliderAt(Camera.ToWorld(Input.mousePosition));
                mouseTarget = ReferenceEquals(hit, null) ? null : hit.gameObject;
                if (mouseTarget != null)
                    LifeCycle.Send(mouseTarget, "OnMouseDown");
            }
            if (Input.held && mouseTarget != null)
                LifeCycle.Send(mouseTarget, "OnMouseDrag");
            if (Input.up)
            {
                if (mouseTarget != null)
                    LifeCycle.Send(mouseTarget, "OnMouseUp");
                mouseTarget = null;
            }
        }

        // One frame of 0.02 s.
        public static void Step()
        {
            deferring = true;
            try
            {
                Time.frame++;
                Input.keysDown.UnionWith(pendingKeys);
                pendingKeys.Clear();
                Input.down = Input.held && !wasHeld;
                Input.up = !Input.held && wasHeld;
                wasHeld = Input.held;
                DispatchMouse();
                LifeCycle.RunStarts();
                LifeCycle.RunUpdates("Update");
                // FixedUpdate runs once each frame and after Update in this stub, while Unity runs
                // it zero or more times per frame on a fixed timestep, before Update.
                LifeCycle.RunUpdates("FixedUpdate");
                Coroutine.RunAll();
                DestroyPending();
            }
            finally
            {
                Input.keysDown.Clear();
                Input.down = false;
                Input.up = false;
                deferring = false;
            }
            RunPendingLoad();
        }

        // Step() repeated ceil(seconds / 0.02) times.
        public static void Wait(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void MoveMouse(float worldX, float worldY)
        {
            Input.mousePosition = Camera.ToScreen(new Vector3(worldX, worldY, 0));
        }

        public static void SetMouseButton(bool held)
        {
            Input.held = held;
        }

        // GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        // The object and its children become a template outside the scene: no life cycle, no
        // input, not found; Instantiate makes scene objects of it.
        public static void MakePrefab(GameObject go)
        {
            var tree = new List<GameObject>();
            Subtree(go, tree);
            foreach (GameObject g in tree)
            {
                g.template = true;
                foreach (Component c in g.components)
                    if (c is MonoBehaviour)
                        Coroutine.StopAll((MonoBehaviour)c);
                if (objects.Remove(g))
                    templates.Add(g);
            }
        }

        // Drops every object and all pending state; registered scenes stay.
        public static void Reset()
        {
            DropAll();
            pendingScene = null;
            pendingKeys.Clear();
            Input.keysDown.Clear();
            Input.held = false;
            Input.down = false;
            Input.up = false;
            Input.mousePosition = Vector3.zero;
            wasHeld = false;
            deferring = false;
            building = false;
            Time.frame = 0;
            QuitRequested = false;
        }
    }
}
