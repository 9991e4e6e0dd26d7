// Stand-in for UnityEngine.Transform: parent/children hierarchy, Find by "a/b" path, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_Children.Count)
            {
                throw new IndexOutOfRangeException("Transform child out of bounds");
            }
            return m_Children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        // worldPositionStays: keep the world position, rotation and scale (the local values change).
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_Parent))
            {
                return;
            }
            for (Transform t = p; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: " + name + " cannot become a child of its own descendant " + p.name);
                    return;
                }
            }
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            if (!ReferenceEquals(m_Parent, null))
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = p;
            if (!ReferenceEquals(p, null))
            {
                p.m_Children.Add(this);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
                // a zero-scaled parent cannot be undone: the local scale stays as it was on that axis
                m_LocalScale = new Vector3(
                    ps.x == 0f ? m_LocalScale.x : ws.x / ps.x,
                    ps.y == 0f ? m_LocalScale.y : ws.y / ps.y,
                    ps.z == 0f ? m_LocalScale.z : ws.z / ps.z);
            }
            if (!ReferenceEquals(m_GameObject, null))
            {
                PlayerLoop.SyncTree(m_GameObject);
            }
        }

        public void DetachChildren()
        {
            Transform[] children = m_Children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                children[i].SetParent(null, true);
            }
        }

        // Finds a descendant by name, or by a path of names separated by '/'; inactive children are found too.
        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            Transform cur = this;
            string[] parts = n.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length == 0 && parts.Length > 1)
                {
                    continue;
                }
                Transform next = null;
                for (int j = 0; j < cur.m_Children.Count; j++)
                {
                    Transform c = cur.m_Children[j];
                    if (!c.m_Destroyed && c.name == parts[i])
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                cur = next;
            }
            return cur;
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value.Normalized(); }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set
            {
                m_LocalRotation = ReferenceEquals(m_Parent, null)
                    ? value.Normalized()
                    : (Quaternion.Inverse(m_Parent.rotation) * value).Normalized();
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        /// <summary>
        /// Internal here, whereas Unity's Transform.lossyScale is a public read-only property.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return ReferenceEquals(m_Parent, null) ? local : m_Parent.localToWorldMatrix * local;
            }
        }

        // A point in this transform's space, in world space.
        internal Vector3 TransformPoint(Vector3 p)
        {
            // Internal in this stub, whereas Unity's TransformPoint is public.
            Vector3 v = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
            return ReferenceEquals(m_Parent, null) ? v : m_Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = ReferenceEquals(m_Parent, null) ? p : m_Parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_LocalRotation) * (v - m_LocalPosition);
            return new Vector3(SafeDiv(v.x, m_LocalScale.x), SafeDiv(v.y, m_LocalScale.y), SafeDiv(v.z, m_LocalScale.z));
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }

        // Turns the forward axis towards a world position.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(d);
            }
        }

        // Moves along this transform's own axes.
        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        // The children at the time of the call.
        public IEnumerator GetEnumerator()
        {
            return m_Children.ToArray().GetEnumerator();
        }

        static float SafeDiv(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        internal override Component CloneComponent()
        {
            Transform t = (Transform)base.CloneComponent();
            t.m_Parent = null;
            t.m_Children = new List<Transform>();
            return t;
        }
    }
}
