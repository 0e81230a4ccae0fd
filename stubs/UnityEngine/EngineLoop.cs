// Stand-in for the Unity engine, written for this project: the player loop, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
    // Keeps the scene, calls Awake/OnEnable/Start/Update by reflection, steps coroutines and
    // resets everything for tests.
    public static class EngineLoop
    {
        public const float DefaultDeltaTime = 1f / 60f;

        static readonly List<GameObject> s_sceneObjects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // One frame: advances Time, calls Start once on scripts not yet started, Update on every
        // active enabled script, then resumes the coroutines whose wait is over.
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in s_sceneObjects.ToArray())
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in obj.m_components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (!ReferenceEquals(behaviour, null))
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_started && IsRunning(behaviour))
                {
                    behaviour.m_started = true;
                    CallMethod(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_started && IsRunning(behaviour))
                {
                    CallMethod(behaviour, "Update");
                }
            }

            StepCoroutines();
        }

        public static void Frame()
        {
            Frame(DefaultDeltaTime);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // Runs frames until done() is true or maxFrames have run; returns done(). While a WWW is
        // still downloading it sleeps a little between frames.
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                Frame();
                if (WWW.PendingCount > 0 && !done())
                {
                    Thread.Sleep(2);
                }
            }
            return done();
        }

        // Destroys every scene object and Resources placeholder, drops the coroutines and puts
        // Time, PlayerPrefs and the host settings (Screen, Application, SystemInfo, PluginUtil)
        // back to their defaults.
        public static void Reset()
        {
            foreach (Coroutine coroutine in s_coroutines)
            {
                coroutine.m_done = true;
            }
            s_coroutines.Clear();

            foreach (GameObject obj in s_sceneObjects.ToArray())
            {
                if (!obj.m_destroyed && ReferenceEquals(obj.transform.parent, null))
                {
                    obj.DestroyNow();
                }
            }
            foreach (GameObject obj in s_sceneObjects.ToArray())
            {
                obj.DestroyNow();
            }
            s_sceneObjects.Clear();

            Resources.ClearCache();
            Time.ResetDefaults();
            PlayerPrefs.DeleteAll();
            Screen.ResetDefaults();
            Application.ResetDefaults();
            SystemInfo.ResetDefaults();
            PluginUtil.ResetDefaults();
        }

        internal static void Register(GameObject obj)
        {
            s_sceneObjects.Add(obj);
        }

        internal static void Unregister(GameObject obj)
        {
            s_sceneObjects.Remove(obj);
        }

        static bool IsLive(GameObject obj)
        {
            return !obj.m_destroyed && obj.m_inScene && obj.activeInHierarchy;
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.m_destroyed && IsLive(behaviour.gameObject);
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return IsLive(behaviour) && behaviour.enabled;
        }

        // Brings the scripts of a subtree up to date after a change of activity, parent or scene.
        internal static void Refresh(GameObject root)
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject obj in root.SelfAndDescendants())
            {
                foreach (Component component in obj.m_components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (!ReferenceEquals(behaviour, null))
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Refresh(behaviour);
            }
        }

        // Awake the first time the script's object is active in the scene; OnEnable each time the
        // script becomes active and enabled. Leaving the active scene stops its coroutines.
        internal static void Refresh(MonoBehaviour behaviour)
        {
            if (behaviour.m_destroyed)
            {
                return;
            }
            if (IsLive(behaviour) && !behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                CallMethod(behaviour, "Awake");
            }
            bool on = IsRunning(behaviour);
            if (on && !behaviour.m_onEnableCalled)
            {
                behaviour.m_onEnableCalled = true;
                CallMethod(behaviour, "OnEnable");
            }
            else if (!on)
            {
                // Unity calls OnDisable when a running script is disabled, deactivated or
                // destroyed, but this stub never calls OnDisable; it only clears the flag so that
                // OnEnable runs again the next time the script starts running.
                behaviour.m_onEnableCalled = false;
            }
            if (!IsLive(behaviour))
            {
                StopCoroutines(behaviour);
            }
        }

        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = (rooted ? name.Substring(1) : name).Split('/');
            foreach (GameObject obj in s_sceneObjects)
            {
                if (!obj.activeInHierarchy || obj.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform ancestor = obj.transform.parent;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    if (ReferenceEquals(ancestor, null) || ancestor.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                    ancestor = ancestor.parent;
                }
                if (match && (!rooted || ReferenceEquals(ancestor, null)))
                {
                    return obj;
                }
            }
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject obj in s_sceneObjects)
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(obj))
                {
                    return obj;
                }
                Component component = obj.GetComponent(type);
                if (!ReferenceEquals(component, null))
                {
                    return component;
                }
            }
            return null;
        }

        // ---- messages ----

        internal static void SendMessage(GameObject target, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (target.activeInHierarchy)
            {
                foreach (Component component in target.m_components.ToArray())
                {
                    if (!(component is MonoBehaviour) || component.m_destroyed)
                    {
                        continue;
                    }
                    object[] args;
                    MethodInfo method = FindMessageMethod(component.GetType(), methodName, value, hasValue, out args);
                    if (method != null)
                    {
                        received = true;
                        Invoke(method, component, args);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // A one-parameter method that takes the value, else a method with no parameters.
        static MethodInfo FindMessageMethod(Type type, string methodName, object value, bool hasValue, out object[] args)
        {
            args = null;
            MethodInfo noArgs = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || method.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 1 && hasValue && Accepts(parameters[0].ParameterType, value))
                    {
                        args = new object[] { value };
                        return method;
                    }
                    if (parameters.Length == 0 && noArgs == null)
                    {
                        noArgs = method;
                    }
                }
            }
            return noArgs;
        }

        static bool Accepts(Type parameterType, object value)
        {
            if (value == null)
            {
                return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            }
            return parameterType.IsInstanceOfType(value);
        }

        // The most derived instance method of that name with no parameters, private ones included.
        static MethodInfo FindMethod(Type type, string methodName)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_methodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_methodCache[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(methodName, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    found = method;
                    break;
                }
            }
            byName[methodName] = found;
            return found;
        }

        static void CallMethod(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null)
            {
                return;
            }
            object result = Invoke(method, behaviour, null);
            // A Start written as an IEnumerator runs as a coroutine, as in Unity.
            IEnumerator routine = result as IEnumerator;
            if (routine != null && IsLive(behaviour))
            {
                StartCoroutine(behaviour, routine);
            }
        }

        static object Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception from Start or Update and goes on with the other scripts,
                // but this stub rethrows it with its original stack trace. The rest of the current
                // Frame or Refresh is then abandoned.
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException("routine");
            }
            if (!IsLive(owner))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.m_owner, owner))
                {
                    coroutine.m_done = true;
                    s_coroutines.Remove(coroutine);
                }
            }
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Step(Coroutine coroutine)
        {
            while (true)
            {
                if (coroutine.m_done)
                {
                    return;
                }
                if (coroutine.m_stack.Count == 0)
                {
                    Finish(coroutine);
                    return;
                }
                IEnumerator top = coroutine.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch
                {
                    coroutine.m_done = true;
                    s_coroutines.Remove(coroutine);
                    // Unity logs an exception from a coroutine and stops only that coroutine, but
                    // this stub stops it and then rethrows. The exception therefore reaches
                    // whoever called StartCoroutine or Frame.
                    throw;
                }
                if (!moved)
                {
                    // A nested routine ended: its parent goes on at once.
                    coroutine.m_stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    coroutine.m_stack.Push(nested);
                    continue;
                }
                Coroutine other = yielded as Coroutine;
                if (other != null && other.m_done)
                {
                    continue;
                }
                coroutine.m_wait = yielded;
                coroutine.m_yieldFrame = Time.frameCount;
                if (other != null)
                {
                    other.m_waiters.Add(coroutine);
                }
                return;
            }
        }

        // Ends the coroutine and resumes at once the coroutines that were waiting for it.
        static void Finish(Coroutine coroutine)
        {
            coroutine.m_done = true;
            s_coroutines.Remove(coroutine);
            Coroutine[] waiters = coroutine.m_waiters.ToArray();
            coroutine.m_waiters.Clear();
            foreach (Coroutine waiter in waiters)
            {
                if (!waiter.m_done && ReferenceEquals(waiter.m_wait, coroutine) && IsLive(waiter.m_owner))
                {
                    waiter.m_wait = null;
                    Step(waiter);
                }
            }
        }

        static bool IsReady(Coroutine coroutine)
        {
            object wait = coroutine.m_wait;
            Coroutine other = wait as Coroutine;
            if (other != null)
            {
                return other.m_done;
            }
            WWW www = wait as WWW;
            if (www != null)
            {
                return www.isDone;
            }
            // null or anything else: the next frame.
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_done)
                {
                    continue;
                }
                if (!IsLive(coroutine.m_owner))
                {
                    coroutine.m_done = true;
                    s_coroutines.Remove(coroutine);
                    continue;
                }
                if (coroutine.m_yieldFrame >= Time.frameCount || !IsReady(coroutine))
                {
                    continue;
                }
                coroutine.m_wait = null;
                Step(coroutine);
            }
        }
    }
}
