/*
 * A swipe that is valid when the movement points in one configured direction out of eight. OnSwipe
 * picks the target vector for that direction. Validate compares the normalized delta against it
 * with AlmostEquals, using epsilon as the tolerance, and calls OnDirectionalSwipe for subclasses
 * on a match.
 */
using UnityEngine;

namespace Utils
{
	public class DirectionalSwipe : Swipe
	{
		/// <summary>
		/// Values follow the compass clockwise from north, one step per 45 degrees.
		/// </summary>
		private enum Direction
		{
			NORTH = 0,
			NORTH_EAST = 1,
			EAST = 2,
			SOUTH_EAST = 3,
			SOUTH = 4,
			SOUTH_WEST = 5,
			WEST = 6,
			NORTH_WEST = 7
		}

		[SerializeField]
		private Direction direction;
		[SerializeField]
		private float epsilon;

		protected sealed override bool OnSwipe(Vector2 delta)
		{
			switch (direction)
			{
				// Touch y grows upward in Unity input, so NORTH maps to (0, 1), an upward finger
				// movement.
				case Direction.NORTH:
					return Validate(delta, new Vector2(0, 1));
				case Direction.NORTH_EAST:
					return Validate(delta, new Vector2(1, 1));
				case Direction.EAST:
					return Validate(delta, new Vector2(1, 0));
				case Direction.SOUTH_EAST:
					return Validate(delta, new Vector2(1, -1));
				case Direction.SOUTH:
					return Validate(delta, new Vector2(0, -1));
				case Direction.SOUTH_WEST:
					return Validate(delta, new Vector2(-1, -1));
				case Direction.WEST:
					return Validate(delta, new Vector2(-1, 0));
				case Direction.NORTH_WEST:
					return Validate(delta, new Vector2(-1, 1));
				default:
					// Unreachable for the eight declared values; only a value cast from outside
					// that range lands here.
					throw new System.ArgumentException("[DirectionalSwipe] Invalid swipe direction: " + direction);
			}
		}

		protected virtual void OnDirectionalSwipe(Vector2 delta)
		{
		}

		private bool Validate(Vector2 delta, Vector2 direction)
		{
			// Only the direction of delta matters after normalizing, not its length, so a slow and
			// a fast upward move both match NORTH; the diagonal targets are normalized the same way.
			if (delta.normalized.AlmostEquals(direction.normalized, epsilon))
			{
				OnDirectionalSwipe(delta);
				return true;
			}

			return false;
		}
	}
}
