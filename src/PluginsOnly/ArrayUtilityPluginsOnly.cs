/*
 * Static array helpers. Add, RemoveAll and Shuffle hand the caller's variable a new array rather
 * than editing the given one. FindIndex, Find and FindAll wrap the Array methods of the same
 * names, and Find and FindAll are extension methods.
 */
using System;
using System.Collections.Generic;

namespace PluginsOnly
{
    /// <summary>
    /// Array helpers for code that runs outside the editor.
    /// </summary>
    public static class ArrayUtilityPluginsOnly
    {
        public static void Add<T>(ref T[] array, T item)
        {
            // A null array counts as empty, so Add on null gives a one-element array.
            Array.Resize(ref array, array == null ? 1 : array.Length + 1);
            array[array.Length - 1] = item;
        }

        public static int FindIndex<T>(T[] array, Predicate<T> match)
        {
            return Array.FindIndex(array, match);
        }

        public static void RemoveAll<T>(ref T[] array, Predicate<T> match)
        {
            array = Array.FindAll(array, item => !match(item));
        }

        /// <summary>
        /// Writes a shuffled copy of source into dst; source itself is not changed.
        /// </summary>
        public static void Shuffle<T>(out T[] dst, T[] source)
        {
            T[] result = (T[])source.Clone();
            // Walking from the end, each position swaps with a random one at or before it; Range
            // with int bounds excludes the upper bound, hence i + 1.
            for (int i = result.Length - 1; i > 0; i--)
            {
                int j = UnityEngine.Random.Range(0, i + 1);
                T tmp = result[i];
                result[i] = result[j];
                result[j] = tmp;
            }
            dst = result;
        }

        public static T Find<T>(this T[] array, Predicate<T> match)
        {
            return Array.Find(array, match);
        }

        public static List<T> FindAll<T>(this T[] array, Predicate<T> match)
        {
            return new List<T>(Array.FindAll(array, match));
        }
    }
}
