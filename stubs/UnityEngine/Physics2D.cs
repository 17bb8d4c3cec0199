// Stands in for the Unity engine: UnityEngine.Physics2D. Raycast is a point test at the origin
// (the direction is not followed): the nearest collider there, as a mouse click would pick it.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            hit.collider = Engine.ColliderAt(origin);
            return hit;
        }
    }
}
