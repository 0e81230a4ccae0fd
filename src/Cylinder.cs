/*
 * Tests whether an upright cylinder overlaps a body given by a center position, radius and height:
 * the vertical extents must overlap first, then the centers must lie within the summed radii.
 */
using UnityEngine; 

public struct Cylinder
{
    public Vector3 Center;
    public float Radius;
    public float HalfHeight;

    public Cylinder(Vector3 center, float radius, float height)
    {
        Center = center;
        Radius = radius;
        // Only half the height is kept, so a height of 4 spans Center.y - 2 to Center.y + 2 in the
        // tests below.
        HalfHeight = height / 2;
    }

    public bool isHit(Vector3 pos, float colisionRadius, float height)
    {
        // 高さチェック
        if(pos.y + height / 2 < Center.y - HalfHeight || pos.y - height / 2 > Center.y + HalfHeight) return false;

        // 当たり判定
        Vector3 v = Center - pos;
        // w is the overlap depth, so exact touching (w == 0) still counts as a hit.
        float w = Radius + colisionRadius - v.magnitude;
        return ( w >= 0 );
    }

    public bool isHit(float adjust, Vector3 pos, float colisionRadius, float height)
    {
        // 高さチェック
        if(pos.y + height / 2 < Center.y - HalfHeight || pos.y - height / 2 > Center.y + HalfHeight) return false;

        // 当たり判定
        Vector3 v = Center - pos;
		// Only horizontal distance counts here, while the first overload measures full 3D distance
		// including the y offset.
		v.y = 0;	//#17189 高さはみてないので、判定も高さは見ないようにしたいが、
				//倍率調整したのはREV 8719で行っているので、そういう仕様にしておく
        float w = Radius*adjust + colisionRadius - v.magnitude;
        return ( w >= 0 );
    }
}
