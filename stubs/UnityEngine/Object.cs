// Stand-in for the Unity engine, written for this project: the base of every engine object.
using System;

namespace UnityEngine
{
    // Unity's rule: a destroyed object compares equal to null and reads as false.
    public class Object
    {
        [NonSerialized]
        internal bool m_destroyed;

        [NonSerialized]
        string m_name = string.Empty;

        public virtual string name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        internal static bool IsNullOrDestroyed(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNullOrDestroyed(a);
            bool bNull = IsNullOrDestroyed(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNullOrDestroyed(obj);
        }

        public override bool Equals(object other)
        {
            Object obj = other as Object;
            if (!ReferenceEquals(obj, null))
            {
                return this == obj;
            }
            return other == null && m_destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // Copies a GameObject with its children and components; a component gives the copy's
        // component; any other object is copied field by field.
        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        // Takes effect at once: a GameObject goes with its children and components.
        public static void Destroy(Object obj)
        {
            if (!IsNullOrDestroyed(obj))
            {
                obj.DestroyNow();
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        // First component (or GameObject) of the type on an active object in the scene.
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return EngineLoop.FindObjectOfType(type);
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }
    }
}
