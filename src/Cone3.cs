/*
 * Holds a cone as four public fields that the constructor copies unchanged, with no checks or
 * normalization.
 */
using UnityEngine;

public class Cone3
{
    public Vector3 Vertex = Vector3.zero;
    public Vector3 Axis = Vector3.zero;
    public float Angle = 0.0f;
    public float Height = 0.0f;

    public Cone3(Vector3 vertex, Vector3 axis, float angle, float height)
    {
        Vertex = vertex;
        Axis = axis;
        Height = height;
        Angle = angle;
    }
}
