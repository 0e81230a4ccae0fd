// Stand-in for the Unity engine, written for this project: random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        // min inclusive, max exclusive; gives min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_random.Next(min, max);
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // In [0, 1], both ends inclusive.
        public static float value
        {
            get
            {
                return s_random.Next(0, int.MaxValue) / (float)(int.MaxValue - 1);
            }
        }
    }
}
