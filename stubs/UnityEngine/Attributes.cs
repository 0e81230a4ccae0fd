// Stand-in for the Unity engine, written for this project: attributes and SendMessage options.
using System;

namespace UnityEngine
{
    // A private field marked with it is copied by Instantiate, as public fields are.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
