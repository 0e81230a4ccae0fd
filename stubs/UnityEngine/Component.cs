// Stand-in for the Unity engine, written for this project: components and the script base class.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized]
        GameObject m_gameObject;

        internal void Attach(GameObject owner)
        {
            m_gameObject = owner;
        }

        public GameObject gameObject
        {
            get
            {
                return m_gameObject;
            }
        }

        public Transform transform
        {
            get
            {
                return ReferenceEquals(m_gameObject, null) ? null : m_gameObject.transform;
            }
        }

        // A component shares its GameObject's name.
        public override string name
        {
            get
            {
                return ReferenceEquals(m_gameObject, null) ? base.name : m_gameObject.name;
            }
            set
            {
                if (ReferenceEquals(m_gameObject, null))
                {
                    base.name = value;
                }
                else
                {
                    m_gameObject.name = value;
                }
            }
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_gameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, object value)
        {
            m_gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName)
        {
            m_gameObject.SendMessage(methodName);
        }

        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy the Transform of '" + name + "'; destroy the GameObject instead.");
                return;
            }
            if (!ReferenceEquals(m_gameObject, null))
            {
                m_gameObject.m_components.Remove(this);
            }
            m_destroyed = true;
            MonoBehaviour behaviour = this as MonoBehaviour;
            if (!ReferenceEquals(behaviour, null))
            {
                EngineLoop.StopCoroutines(behaviour);
            }
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        // Turning a script on while its object is active calls its OnEnable.
        public bool enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (!ReferenceEquals(behaviour, null))
                {
                    EngineLoop.Refresh(behaviour);
                }
            }
        }
    }

    /// <summary>
    /// Only StartCoroutine with an IEnumerator is given; Unity's string overload, StopCoroutine and
    /// Invoke are absent, though destroying the script stops its routines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool m_awoken;

        [NonSerialized]
        internal bool m_started;

        [NonSerialized]
        internal bool m_onEnableCalled;

        // Runs the routine at once up to its first yield; EngineLoop.Frame resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }
    }
}
