// Stand-in for the Unity engine, written for this project: scene objects holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized]
        internal readonly List<Component> m_components = new List<Component>();

        // False for Resources placeholders (prefab-like assets): Find, Start and Update skip them.
        [NonSerialized]
        internal bool m_inScene;

        [NonSerialized]
        internal bool m_activeSelf = true;

        readonly Transform m_transform;
        int m_layer;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.Attach(this);
            m_components.Add(m_transform);
            if (inScene)
            {
                m_inScene = true;
                EngineLoop.Register(this);
            }
        }

        public Transform transform
        {
            get
            {
                return m_transform;
            }
        }

        public GameObject gameObject
        {
            get
            {
                return this;
            }
        }

        public int layer
        {
            get
            {
                return m_layer;
            }
            set
            {
                // This stub stores any int, unlike Unity, which accepts only layers 0 to 31 and
                // reports an error otherwise.
                m_layer = value;
            }
        }

        public bool activeSelf
        {
            get
            {
                return m_activeSelf;
            }
        }

        // Active itself and under active parents.
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform parent = m_transform.parent;
                return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            EngineLoop.Refresh(this);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: cannot add " + (componentType == null ? "null" : componentType.Name) + " to '" + name + "'");
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.Attach(this);
            m_components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!ReferenceEquals(behaviour, null))
            {
                EngineLoop.Refresh(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_components)
            {
                if (!component.m_destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (!component.m_destroyed && component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_components)
            {
                if (!component.m_destroyed && component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        // Searches this object first, then its children depth first; inactive objects only when
        // includeInactive is set.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject obj in SelfAndDescendants())
            {
                if (!includeInactive && !obj.activeInHierarchy)
                {
                    continue;
                }
                T found = obj.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            foreach (GameObject obj in SelfAndDescendants())
            {
                if (!includeInactive && !obj.activeInHierarchy)
                {
                    continue;
                }
                found.AddRange(obj.GetComponents<T>());
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        // By name, or by a slash path such as "UI Root (2D)/Camera/Anchor" (a leading slash
        // anchors the path at a root), among active objects in the scene.
        public static GameObject Find(string name)
        {
            return EngineLoop.FindGameObject(name);
        }

        // Calls the named method on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            EngineLoop.SendMessage(this, methodName, value, true, options);
        }

        public void SendMessage(string methodName, object value)
        {
            EngineLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName)
        {
            EngineLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        // This object, then its descendants depth first.
        internal List<GameObject> SelfAndDescendants()
        {
            List<GameObject> list = new List<GameObject>();
            CollectTree(list);
            return list;
        }

        void CollectTree(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.CollectTree(list);
            }
        }

        internal void SetSceneMembership(bool inScene)
        {
            if (m_inScene != inScene)
            {
                m_inScene = inScene;
                if (inScene)
                {
                    EngineLoop.Register(this);
                }
                else
                {
                    EngineLoop.Unregister(this);
                }
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.SetSceneMembership(inScene);
            }
        }

        internal override void DestroyNow()
        {
            if (m_destroyed)
            {
                return;
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            // Unlike Unity, this stub calls no OnDisable or OnDestroy on the scripts; it only
            // marks them destroyed and stops their coroutines.
            foreach (Component component in m_components.ToArray())
            {
                component.m_destroyed = true;
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (!ReferenceEquals(behaviour, null))
                {
                    EngineLoop.StopCoroutines(behaviour);
                }
            }
            m_components.Clear();
            m_transform.DetachFromParent();
            if (m_inScene)
            {
                EngineLoop.Unregister(this);
            }
            m_destroyed = true;
        }
    }
}
