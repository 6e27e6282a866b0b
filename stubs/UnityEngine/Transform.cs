// Stand-in for the Unity engine's Transform: position is the parent's position plus localPosition (no rotation or scale is composed).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        /// <summary>
        /// Fixed at +z here, unlike Unity, where forward turns with the transform's rotation.
        /// </summary>
        public Vector3 forward { get { return Vector3.forward; } }

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
        }

        public int GetSiblingIndex()
        {
            return parent == null ? 0 : parent.children.IndexOf(this);
        }
    }
}
