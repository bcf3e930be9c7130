/*
 * A swipe that is valid whenever the linked Draggable reports it is being dragged; delta is
 * ignored.
 */
using UnityEngine;

namespace Utils
{
	public class DraggableSwipe : Swipe
	{
		[SerializeField]
		private Draggable draggable;

		protected sealed override bool OnSwipe(Vector2 delta)
		{
			return draggable.IsDragging;
		}
	}
}
