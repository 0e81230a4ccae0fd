// Stand-in for the Unity engine, written for this project: memory figures (bytes) of this process.
using System;

namespace UnityEngine
{
    public static class Profiler
    {
        // Private memory of this process.
        public static long usedHeapSize
        {
            get
            {
                using (System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess())
                {
                    return process.PrivateMemorySize64;
                }
            }
        }

        // Size of the managed heap (at least what is in use).
        public static long GetMonoHeapSize()
        {
            return Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false));
        }

        // Managed memory in use.
        public static long GetMonoUsedSize()
        {
            return GC.GetTotalMemory(false);
        }
    }
}
