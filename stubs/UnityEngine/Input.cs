// Stands in for the Unity engine: UnityEngine.Input, fed by Engine.MoveMouse, SetMouseButton and
// PressKey. Like on a phone, one touch is down while the mouse button is held.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool held;
        internal static bool down;
        internal static bool up;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static Touch[] touches
        {
            get
            {
                if (!held)
                    return new Touch[0];
                var touch = new Touch();
                return new[] { touch };
            }
        }
    }
}
