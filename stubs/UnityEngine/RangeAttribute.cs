// Stands in for the Unity engine: UnityEngine.RangeAttribute, an inspector slider (no effect).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
