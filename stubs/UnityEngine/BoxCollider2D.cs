// Stands in for the Unity engine: UnityEngine.BoxCollider2D, a box from offset and size in the
// object's own space, turned with its z rotation and scaled by its lossy scale.
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Offset = Vector2.zero;
        [SerializeField] private Vector2 m_Size = new Vector2(0.75f, 0.75f);

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 position = transform.position;
            Vector3 scale = transform.lossyScale;
            if (scale.x == 0 || scale.y == 0)
                return false;
            double angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            float dx = point.x - position.x;
            float dy = point.y - position.y;
            float lx = (dx * cos + dy * sin) / scale.x;
            float ly = (-dx * sin + dy * cos) / scale.y;
            return Math.Abs(lx - m_Offset.x) <= m_Size.x / 2 && Math.Abs(ly - m_Offset.y) <= m_Size.y / 2;
        }
    }
}
