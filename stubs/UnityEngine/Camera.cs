// Stands in for the Unity engine: UnityEngine.Camera. One fixed view: the screen is 1280 x 720 px,
// 20 px a world unit, screen (640, 360) is world (0, 0). Camera.main is the active camera tagged
// MainCamera (every scene the start builds has one).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const float PixelsPerUnit = 20f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (go.destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        internal static Vector3 ToWorld(Vector3 screen)
        {
            return new Vector3((screen.x - Screen.width / 2) / PixelsPerUnit, (screen.y - Screen.height / 2) / PixelsPerUnit, 0);
        }

        internal static Vector3 ToScreen(Vector3 world)
        {
            return new Vector3(world.x * PixelsPerUnit + Screen.width / 2, world.y * PixelsPerUnit + Screen.height / 2, 0);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ToWorld(position);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ToScreen(position);
        }
    }
}
