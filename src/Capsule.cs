using System; 
using UnityEngine; 

/// <summary>Represents a Capsule. That is a cylinder with a half sphere at each end.</summary>
[Serializable]
public class Capsule {
	/// <summary>Creates a new instance representing a capsule with given position, direction and radius.</summary>
	/// <param name="position">The position.</param>
	/// <param name="direction">The direction.</param>
	/// <param name="radius">The radius.</param>
	public Capsule(Vector3 position, Vector3 direction, float radius) {
		this.position = position;
		this.direction = direction;
		this.radius = radius;
	}

	[SerializeField]
	private Vector3 position;
	/// <summary>The position.</summary>
	public Vector3 Position { get { return position; } }

	[SerializeField]
	private Vector3 direction;
	/// <summary>The direction.</summary>
	public Vector3 Direction { get { return direction; } }

	[SerializeField]
	private float radius;
	/// <summary>The radius.</summary>
	public float Radius { get { return radius; } }

	/// <summary>Resets the capsule with the specified position, direction and radius.</summary>
	/// <param name="position">The position.</param>
	/// <param name="direction">The direction.</param>
	/// <param name="radius">The radius.</param>
	/// <returns>The newly reset capsule.</returns>
	public Capsule Reset(Vector3 position, Vector3 direction, float radius) {
		this.position = position;
		this.direction = direction;
		this.radius = radius;
		return this;
	}

	/// <summary>The end position which is just the Position + Direction</summary>
	public Vector3 EndPosition { get { return Position + Direction; } }

	/// <summary>Check whether the capsule touches the given sphere.</summary>
	/// <param name="sphere">Sphere to test.</param>
	/// <returns>True in case both shapes are intersecting.</returns>
	public bool Hit(Sphere3 sphere) {
		Vector3 capsuleMinusSpherePos = Position - sphere.Center;
		Vector3 capsuleEndMinusSpherePos = EndPosition - sphere.Center;
		float radiusSum = sphere.Radius + Radius;
		// A zero-length direction makes the capsule a sphere at Position, and avoids dividing by
		// zero in the projection below.
		if (Direction.sqrMagnitude <= 0) {
			return capsuleMinusSpherePos.sqrMagnitude <= radiusSum * radiusSum;
		}
		else {
			// The signs of these two dot products tell whether the sphere center projects before
			// the start, past the end, or onto the segment.
			bool isBeyondStart = Vector3.Dot(sphere.Center - Position, Direction) > 0;
			bool isBeyondEnd = Vector3.Dot(sphere.Center - EndPosition, Direction) > 0;

			// Projects before the start, so the nearest point of the axis is Position.
			if (!isBeyondStart && !isBeyondEnd) {
				return capsuleMinusSpherePos.sqrMagnitude <= radiusSum * radiusSum;
			}
			else if (isBeyondStart && isBeyondEnd) {
				return capsuleEndMinusSpherePos.sqrMagnitude <= radiusSum * radiusSum;
			}
			else {
				// closest = pos + dot(dir, sphere - pos)/dot(dir,dir)*dir
				return (Position + Vector3.Dot(Direction, sphere.Center - Position) / Vector3.Dot(Direction, Direction) * Direction - sphere.Center).sqrMagnitude <= radiusSum * radiusSum;
			}
		}
	}
}
