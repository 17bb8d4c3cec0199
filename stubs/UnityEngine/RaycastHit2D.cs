// Stands in for the Unity engine: UnityEngine.RaycastHit2D, what Physics2D.Raycast found.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
