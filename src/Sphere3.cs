/*
 * Holds a sphere's center and radius as mutable fields; Reset overwrites both and returns the same
 * instance.
 */
using UnityEngine;

public class Sphere3
{
    public Vector3 Center;
    public float Radius;

    public Sphere3(Vector3 center, float radius)
    {
        Center = center;
        Radius = radius;
    }

    public Sphere3 Reset(Vector3 center, float radius)
    {
        Center = center;
        Radius = radius;
        return this;
    }
}
