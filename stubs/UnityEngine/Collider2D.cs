// Stands in for the Unity engine: UnityEngine.Collider2D. No physics: colliders only answer
// whether a world point lies on them (for mouse clicks and Physics2D.Raycast).
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }
}
