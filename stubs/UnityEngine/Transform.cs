// Stand-in for the Unity engine, written for this project: position, rotation and scale in a
// parent-child tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        [NonSerialized]
        Transform m_parent;

        [NonSerialized]
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get
            {
                return m_localPosition;
            }
            set
            {
                m_localPosition = value;
            }
        }

        public Quaternion localRotation
        {
            get
            {
                return m_localRotation;
            }
            set
            {
                m_localRotation = value;
            }
        }

        public Vector3 localScale
        {
            get
            {
                return m_localScale;
            }
            set
            {
                m_localScale = value;
            }
        }

        public Vector3 localEulerAngles
        {
            get
            {
                return m_localRotation.eulerAngles;
            }
            set
            {
                m_localRotation = Quaternion.Euler(value);
            }
        }

        public Vector3 position
        {
            get
            {
                return m_parent == null ? m_localPosition : m_parent.LocalToWorld(m_localPosition);
            }
            set
            {
                m_localPosition = m_parent == null ? value : m_parent.WorldToLocal(value);
            }
        }

        public Quaternion rotation
        {
            get
            {
                return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            }
            set
            {
                m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
            }
        }

        public Vector3 eulerAngles
        {
            get
            {
                return rotation.eulerAngles;
            }
            set
            {
                rotation = Quaternion.Euler(value);
            }
        }

        // Product of the local scales up the chain.
        internal Vector3 worldScale
        {
            get
            {
                return m_parent == null ? m_localScale : Vector3.Scale(m_parent.worldScale, m_localScale);
            }
        }

        Vector3 LocalToWorld(Vector3 point)
        {
            return position + rotation * Vector3.Scale(worldScale, point);
        }

        Vector3 WorldToLocal(Vector3 point)
        {
            return Divide(Quaternion.Inverse(rotation) * (point - position), worldScale);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        // Setting it keeps the world position, rotation and scale.
        public Transform parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                SetParent(value, true);
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        // With worldPositionStays false the local values are kept as they are.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent))
            {
                return;
            }
            for (Transform t = parent; !ReferenceEquals(t, null); t = t.m_parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of itself or of its own child.");
                    return;
                }
            }

            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 scale = worldScale;

            DetachFromParent();
            if (!ReferenceEquals(parent, null))
            {
                m_parent = parent;
                parent.m_children.Add(this);
            }

            if (worldPositionStays)
            {
                if (ReferenceEquals(parent, null))
                {
                    m_localPosition = worldPosition;
                    m_localRotation = worldRotation;
                    m_localScale = scale;
                }
                else
                {
                    m_localPosition = parent.WorldToLocal(worldPosition);
                    m_localRotation = Quaternion.Inverse(parent.rotation) * worldRotation;
                    m_localScale = Divide(scale, parent.worldScale);
                }
            }

            if (!ReferenceEquals(parent, null))
            {
                // A child takes its parent's side: scene object or Resources placeholder.
                gameObject.SetSceneMembership(parent.gameObject.m_inScene);
            }
            EngineLoop.Refresh(gameObject);
        }

        internal void DetachFromParent()
        {
            if (!ReferenceEquals(m_parent, null))
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        // Links a copy under its parent with no change to the local values (used by Instantiate).
        internal void AttachRaw(Transform parent)
        {
            m_parent = parent;
            parent.m_children.Add(this);
        }

        internal void CopyLocalFrom(Transform source)
        {
            m_localPosition = source.m_localPosition;
            m_localRotation = source.m_localRotation;
            m_localScale = source.m_localScale;
        }

        public int childCount
        {
            get
            {
                return m_children.Count;
            }
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count)
            {
                // A bad index throws ArgumentOutOfRangeException here, whereas Unity throws a
                // UnityException with this same message, so code that catches UnityException will
                // not see it.
                throw new ArgumentOutOfRangeException("index", "Transform child out of bounds");
            }
            return m_children[index];
        }

        // A direct child by name, or a descendant by a slash path such as "Panel/Title".
        public Transform Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            return FindPath(this, name.Split('/'), 0);
        }

        static Transform FindPath(Transform from, string[] parts, int index)
        {
            if (index == parts.Length)
            {
                return from;
            }
            foreach (Transform child in from.m_children)
            {
                if (child.name == parts[index])
                {
                    Transform found = FindPath(child, parts, index + 1);
                    if (!ReferenceEquals(found, null))
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        // Walks the children as they are when the walk starts.
        public IEnumerator GetEnumerator()
        {
            // Because of the copy to an array, children added, removed or reparented during a
            // foreach do not change the walk, unlike Unity, whose enumerator fetches each child by
            // index as it goes.
            return m_children.ToArray().GetEnumerator();
        }
    }
}
