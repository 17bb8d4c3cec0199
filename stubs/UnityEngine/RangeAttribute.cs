// Stands in for the Unity engine: UnityEngine.RangeAttribute, an inspector slider (no effect).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
