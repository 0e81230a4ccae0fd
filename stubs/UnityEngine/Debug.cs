// Stand-in for the Unity engine, written for this project: the log, written to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + Text(message));
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}
