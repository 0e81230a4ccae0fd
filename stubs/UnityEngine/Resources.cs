// Stand-in for the Unity engine, written for this project: blank placeholders for resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Prefabs and art are not part of this project, so every path gives a blank placeholder named after
    // the path's last part. The same path gives the same placeholder until EngineLoop.Reset, so a
    // host or test may add children and components to it before it is instantiated.
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        // A prefab-like GameObject: outside the scene (Find does not see it, its scripts do not
        // run) until it is instantiated.
        public static Object Load(string path)
        {
            GameObject prefab;
            if (s_prefabs.TryGetValue(path, out prefab) && !prefab.m_destroyed)
            {
                return prefab;
            }
            prefab = new GameObject(LastPart(path), false);
            s_prefabs[path] = prefab;
            return prefab;
        }

        // For a component type, that component on the placeholder GameObject of the path; for
        // other types (Texture2D, Material, AnimationClip...) a new blank instance.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                return Load(path);
            }
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                GameObject prefab = (GameObject)Load(path);
                Component component = prefab.GetComponent(systemTypeInstance);
                if (ReferenceEquals(component, null))
                {
                    component = prefab.AddComponent(systemTypeInstance);
                }
                return component;
            }
            if (!typeof(Object).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract)
            {
                return null;
            }
            string key = systemTypeInstance.FullName + ":" + path;
            Object asset;
            if (s_assets.TryGetValue(key, out asset) && !asset.m_destroyed)
            {
                return asset;
            }
            asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
            asset.name = LastPart(path);
            s_assets[key] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        static string LastPart(string path)
        {
            if (path == null)
            {
                return string.Empty;
            }
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        internal static void ClearCache()
        {
            foreach (GameObject prefab in s_prefabs.Values)
            {
                prefab.DestroyNow();
            }
            foreach (Object asset in s_assets.Values)
            {
                asset.DestroyNow();
            }
            s_prefabs.Clear();
            s_assets.Clear();
        }
    }
}
