// Stand-in for the Unity engine: Transform — the hierarchy and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        /// <summary>
        /// In this stub the hierarchy is a plain list: GetChild with an index out of range throws
        /// ArgumentOutOfRangeException, where Unity throws its own out-of-bounds exception.
        /// </summary>
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        Quaternion localRotationValue = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        /// <summary>Kept normalised (an all-zero quaternion, as new Quaternion() gives, counts as no rotation).</summary>
        internal Quaternion localRotation {
            get { return localRotationValue; }
            set { localRotationValue = value.Normalized(); }
        }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale {
            // Here this is only the product of local scales up the chain, with rotation ignored.
            // Unity builds it from the world matrix, so under rotated, non-uniformly scaled
            // parents the two differ.
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Setting the parent keeps the world position, rotation and scale; the child goes last.</summary>
        public Transform parent {
            get { return parentValue; }
            set {
                if (value == parentValue) return;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Unlink();
                if (value != null) Link(value);
                position = p;
                rotation = r;
                var ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
                Runtime.Refresh(gameObject);
            }
        }

        internal void Link(Transform newParent)
        {
            parentValue = newParent;
            newParent.children.Add(this);
        }

        internal void Unlink()
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = null;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or a descendant by "a/b" path (inactive ones too).</summary>
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/')) {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are internal in this stub, while Unity makes
        /// them public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentValue == null ? q : parentValue.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parentValue == null ? p : parentValue.InverseTransformPoint(p)) - localPosition);
            var s = localScale;
            return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
        }


        /// <summary>Turns by Euler angles about its own axes.</summary>
        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        /// <summary>Turns the forward axis toward the point, keeping the top toward world up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }


        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
    }
}
