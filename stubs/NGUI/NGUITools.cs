// Stand-in for the NGUI plug-in, written for this project: helper functions.
using UnityEngine;

public static class NGUITools
{
    // The first T on the object or on one of its parents, nearest first.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T component = t.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }
}
