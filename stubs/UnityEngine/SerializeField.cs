// Stands in for the Unity engine: UnityEngine.SerializeField. A private field with it is copied by
// Instantiate like a public one.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
