// Stands in for the Unity engine: UnityEngine.RaycastHit2D, what Physics2D.Raycast found.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }
}
