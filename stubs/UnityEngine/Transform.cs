// Stands in for the Unity engine: UnityEngine.Transform, place, turn and scale of an object and
// its parent/children. World values are worked out from the local ones through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPositionCore;
        internal Quaternion localRotationCore = Quaternion.identity;
        internal Vector3 localScaleCore = Vector3.one;
        internal Transform parentCore;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        internal void CopyFrom(Transform other)
        {
            localPositionCore = other.localPositionCore;
            localRotationCore = other.localRotationCore;
            localScaleCore = other.localScaleCore;
            parentCore = other.parentCore;
            if (!ReferenceEquals(parentCore, null))
                parentCore.children[parentCore.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (Transform child in children)
                child.parentCore = this;
        }

        public Vector3 localPosition
        {
            get { return localPositionCore; }
            set { localPositionCore = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleCore; }
            set { localScaleCore = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(parentCore, null) ? localPositionCore : parentCore.TransformPoint(localPositionCore); }
            set { localPositionCore = ReferenceEquals(parentCore, null) ? value : parentCore.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentCore, null) ? localRotationCore : parentCore.rotation * localRotationCore; }
            set { localRotationCore = ReferenceEquals(parentCore, null) ? value : Quaternion.Inverse(parentCore.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Scales are multiplied axis by axis, and rotations are ignored. Unity derives
            // lossyScale from the full world matrix. The two differ when a parent is turned and
            // scaled unevenly.
            get { return ReferenceEquals(parentCore, null) ? localScaleCore : Vector3.Scale(parentCore.lossyScale, localScaleCore); }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        private static float Divide(float value, float by)
        {
            return by == 0 ? 0 : value / by;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotationCore = localRotationCore * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Transform parent
        {
            get { return parentCore; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Reparent(parent, worldPositionStays);
            LifeCycle.RefreshTree(gameObject);
        }

        internal void Reparent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (!ReferenceEquals(parentCore, null))
                parentCore.children.Remove(this);
            parentCore = parent;
            if (!ReferenceEquals(parent, null))
                parent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = ReferenceEquals(parent, null) ? Vector3.one : parent.lossyScale;
                localScaleCore = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException; Unity throws
            // its own "Transform child out of bounds" exception instead.
            return children[index];
        }
    }
}
