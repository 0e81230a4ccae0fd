// Stand-in for the Unity engine, written for this project: frame time (EngineLoop.Frame).
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static float s_timeScale = 1f;

        // Seconds of the last frame, scaled by timeScale.
        public static float deltaTime { get; private set; }

        // Scaled seconds since the start (or the last EngineLoop.Reset).
        public static float time { get; private set; }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get
            {
                return s_timeScale;
            }
            set
            {
                s_timeScale = value < 0f ? 0f : value;
            }
        }

        // Wall-clock seconds, not affected by frames or timeScale.
        public static float realtimeSinceStartup
        {
            get
            {
                return (float)s_clock.Elapsed.TotalSeconds;
            }
        }

        internal static void Advance(float unscaledDeltaTime)
        {
            frameCount++;
            deltaTime = unscaledDeltaTime * s_timeScale;
            time += deltaTime;
        }

        internal static void ResetDefaults()
        {
            deltaTime = 0f;
            time = 0f;
            frameCount = 0;
            s_timeScale = 1f;
            s_clock.Restart();
        }
    }
}
