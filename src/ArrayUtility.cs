using System;

/// <summary>
/// Array helpers: add to the end and remove at an index, resizing the array.
/// </summary>
public static class ArrayUtility
{
    public static void Add<T>(ref T[] array, T item)
    {
        PluginsOnly.ArrayUtilityPluginsOnly.Add(ref array, item);
    }

    public static void RemoveAt<T>(ref T[] array, int index)
    {
        T[] result = new T[array.Length - 1];
        Array.Copy(array, 0, result, 0, index);
        Array.Copy(array, index + 1, result, index, array.Length - index - 1);
        array = result;
    }
}
