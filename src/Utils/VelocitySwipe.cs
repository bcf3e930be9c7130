/*
 * A swipe that is valid when one frame's movement reaches velocity in size on both axes, ignoring
 * sign. With velocity (5, 0), a delta of (7, -1) passes.
 */
using UnityEngine;

namespace Utils
{
	public class VelocitySwipe : Swipe
	{
		[SerializeField]
		private Vector2 velocity;

		protected sealed override bool OnSwipe(Vector2 delta)
		{
			if (Mathf.Abs(delta.x) >= Mathf.Abs(velocity.x) && Mathf.Abs(delta.y) >= Mathf.Abs(velocity.y))
			{
				OnVelocitySwipe(delta);
				return true;
			}

			return false;
		}

		protected virtual void OnVelocitySwipe(Vector2 delta)
		{
		}
	}
}
