using UnityEngine;

/// <summary>
/// Lays the children of a transform out in a line: child i goes i * width_interval to the right
/// and i * height_iinterval down, keeping its z.
/// </summary>
public class Grid
{
	public Transform transform;

	public float width_interval;

	public float height_iinterval;

	public void ResetPosition()
	{
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			child.localPosition = new Vector3(i * width_interval, -i * height_iinterval, child.localPosition.z);
		}
	}
}
