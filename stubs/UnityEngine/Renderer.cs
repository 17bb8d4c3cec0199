// Stands in for the Unity engine: UnityEngine.Renderer. Nothing is drawn; bounds is localBounds
// turned by the object's z rotation, scaled and moved to its position (a world box), and isVisible
// is whether the object is active.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>
        /// A fixed default box for every renderer; in Unity the bounds come from what is drawn,
        /// such as the sprite.
        /// </summary>
        [SerializeField] private Bounds m_LocalBounds = new Bounds(Vector3.zero, new Vector3(0.75f, 0.75f, 0));

        public bool isVisible
        {
            get { return gameObject.activeInHierarchy; }
        }

        public Bounds localBounds
        {
            get { return m_LocalBounds; }
            set { m_LocalBounds = value; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 position = transform.position;
                Vector3 scale = transform.lossyScale;
                // Only the z angle is used, so turns about x or y leave the box unchanged, unlike
                // Unity.
                double angle = transform.rotation.eulerAngles.z * Mathf.Deg2Rad;
                float cos = (float)Math.Cos(angle);
                float sin = (float)Math.Sin(angle);
                Vector3 c = m_LocalBounds.center;
                Vector3 e = m_LocalBounds.extents;
                var min = new Vector3(float.MaxValue, float.MaxValue, position.z + (c.z - e.z) * scale.z);
                var max = new Vector3(float.MinValue, float.MinValue, position.z + (c.z + e.z) * scale.z);
                for (int sx = -1; sx <= 1; sx += 2)
                {
                    for (int sy = -1; sy <= 1; sy += 2)
                    {
                        float px = (c.x + sx * e.x) * scale.x;
                        float py = (c.y + sy * e.y) * scale.y;
                        float wx = position.x + px * cos - py * sin;
                        float wy = position.y + px * sin + py * cos;
                        min = new Vector3(Math.Min(min.x, wx), Math.Min(min.y, wy), min.z);
                        max = new Vector3(Math.Max(max.x, wx), Math.Max(max.y, wy), max.z);
                    }
                }
                var result = new Bounds();
                result.center = (min + max) * 0.5f;
                result.extents = (max - min) * 0.5f;
                return result;
            }
        }
    }
}
