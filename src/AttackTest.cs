using UnityEngine;

/// <summary>
/// Conversions used by the attack hit areas.
/// </summary>
public class AttackTest
{
    /// <summary>
    /// The point at distance length from the origin along the forward axis (+z) turned by radX
    /// about the x axis, then by radY about the y axis (radians), as Quaternion.Euler turns it:
    /// a positive radX tilts the point down, a positive radY turns it toward +x.
    /// </summary>
    public static Vector3 polarCoord2cartesianCoord(float length, float radY, float radX)
    {
        float horizontal = Mathf.Cos(radX) * length;
        return new Vector3(Mathf.Sin(radY) * horizontal, -Mathf.Sin(radX) * length, Mathf.Cos(radY) * horizontal);
    }
}
