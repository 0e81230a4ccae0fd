// Stand-in for the Unity engine, written for this project: the copying behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Scripts get their serialized fields copied (public or [SerializeField], not [NonSerialized]);
    // other fields keep what the script's constructor gives them. References to objects inside the
    // copied tree are pointed at their copies.
    internal static class Cloner
    {
        static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

        internal static Object Instantiate(Object original)
        {
            if (Object.IsNullOrDestroyed(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject obj = original as GameObject;
            if (obj != null)
            {
                return CloneTree(obj, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            }
            Component component = original as Component;
            if (component != null)
            {
                Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneTree(component.gameObject, map);
                return (Component)map[component];
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // The copy is a root object of the scene at the original's world position and rotation.
        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            GameObject copy = CreateCopies(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;

            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                Component source = pair.Key as Component;
                if (source != null && !(source is Transform))
                {
                    CopyFields(source, pair.Value, typeof(Object), map);
                }
            }

            copy.SetSceneMembership(true);
            EngineLoop.Refresh(copy);
            return copy;
        }

        static GameObject CreateCopies(GameObject source, Transform parentCopy, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.layer = source.layer;
            copy.m_activeSelf = source.m_activeSelf;
            copy.transform.CopyLocalFrom(source.transform);
            if (parentCopy != null)
            {
                copy.transform.AttachRaw(parentCopy);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;

            foreach (Component component in source.m_components)
            {
                if (component is Transform || component.m_destroyed)
                {
                    continue;
                }
                Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy.Attach(copy);
                copy.m_components.Add(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.transform.m_children)
            {
                CreateCopies(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Copies the fields declared below stopType. Stand-in types copy all their own state;
        // project types copy what Unity would serialize.
        static void CopyFields(object source, object target, Type stopType, Dictionary<object, object> map)
        {
            for (Type t = source.GetType(); t != null && t != stopType && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_engineAssembly;
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || field.IsLiteral)
                    {
                        continue;
                    }
                    if (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    object value;
                    if (TryCopyValue(field.GetValue(source), engine, map, out value))
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        static bool TryCopyValue(object value, bool engine, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            // A null reference stays null here, while Unity's serializer gives a null field of a
            // serializable class a fresh instance.
            if (value == null)
            {
                return true;
            }
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                object mapped;
                if (map.TryGetValue(obj, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return true;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array array = (Array)value;
                Array newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    if (!TryCopyValue(array.GetValue(i), engine, map, out element))
                    {
                        return SharedOnlyForEngine(value, engine, out copy);
                    }
                    newArray.SetValue(element, i);
                }
                copy = newArray;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    object element;
                    if (!TryCopyValue(item, engine, map, out element))
                    {
                        return SharedOnlyForEngine(value, engine, out copy);
                    }
                    newList.Add(element);
                }
                copy = newList;
                return true;
            }
            if (type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type) && Attribute.IsDefined(type, typeof(SerializableAttribute)))
            {
                // Two fields that share one serializable object get one shared copy, and the copy
                // keeps the value's runtime type; Unity's default serializer instead writes each
                // reference as a separate value of the field's declared type.
                object mapped;
                if (map.TryGetValue(value, out mapped))
                {
                    copy = mapped;
                    return true;
                }
                object clone = CreatePlain(type);
                map[value] = clone;
                CopyFields(value, clone, typeof(object), map);
                copy = clone;
                return true;
            }
            return SharedOnlyForEngine(value, engine, out copy);
        }

        // Unity does not serialize this kind of value: a project field keeps its own value, a
        // stand-in field shares the reference.
        static bool SharedOnlyForEngine(object value, bool engine, out object copy)
        {
            copy = value;
            return engine;
        }

        static object CreatePlain(Type type)
        {
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (constructor != null)
            {
                return constructor.Invoke(null);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
