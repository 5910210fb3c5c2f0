// Stands in for the Unity engine: the transform, with parents and children, local and world space.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 local = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        // Euler angles read back as they were set; null once the rotation was set another way.
        Vector3? localEuler = Vector3.zero;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set
            {
                localRot = value.Normalized;
                localEuler = null;
            }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEuler ?? localRot.eulerAngles; }
            set
            {
                localRot = Quaternion.Euler(value);
                localEuler = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f));
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // As in Unity, the world position, rotation and scale stay as they were.
                Vector3 p = position;
                Quaternion r = rotation;
                Vector3 s = lossyScale;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else if (value == null)
                {
                    return;
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = p;
                rotation = r;
                Vector3 ps = value != null ? value.lossyScale : Vector3.one;
                scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Vector3 lossyScale
        {
            // Scales are multiplied component by component up the parent chain, and rotations are
            // ignored. Unity derives lossyScale from the world matrix instead, so the two give
            // different values for a rotated child under a parent with non-uniform scale.
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
            set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : rotation.eulerAngles; }
            set
            {
                if (parentTransform == null)
                {
                    localEulerAngles = value;
                }
                else
                {
                    rotation = Quaternion.Euler(value);
                }
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = local + localRot * Vector3.Scale(scale, p);
            return parentTransform == null ? v : parentTransform.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRot) * (v - local);
            return new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRot * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>
        /// The loop walks a copy of the children taken when it starts, so adding, moving or
        /// removing children during a foreach does not change which ones it visits. Unity's
        /// enumerator is different: it reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        // This transform and everything below it, depth first.
        internal IEnumerable<Transform> Hierarchy()
        {
            yield return this;
            foreach (Transform child in new List<Transform>(children))
            {
                foreach (Transform t in child.Hierarchy())
                {
                    yield return t;
                }
            }
        }

        internal override void CopyFrom(Component original, Func<object, object> map)
        {
            Transform t = (Transform)original;
            local = t.local;
            localRot = t.localRot;
            localEuler = t.localEuler;
            scale = t.scale;
        }
    }
}
