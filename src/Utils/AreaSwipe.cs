/*
 * A swipe that counts only while the pointer is over a 2D collider. The screen position is
 * converted to world space through the main camera and tested against area, and OnAreaSwipe runs
 * for moves inside it.
 */
using UnityEngine;

namespace Utils
{
	public class AreaSwipe : Swipe
	{
		[SerializeField]
		private Collider2D area;

		private Vector2 inputWorldPoint;

		protected sealed override bool OnSwipe(Vector2 delta)
		{
			Vector2 worldSwipePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if (area.OverlapPoint(worldSwipePoint))
			{
				OnAreaSwipe(delta);
				return true;
			}

			return false;
		}

		protected virtual void OnAreaSwipe(Vector2 delta)
		{
		}
	}
}
