/*
 * Base for touch swipes; Update follows the first touch each frame. A touch starts a swipe when
 * CanSwipe agrees. Each frame in which the touch moves passes the change in position to OnSwipe
 * and stores the answer in SwipeValid. Lifting the finger, or the system cancelling the touch,
 * clears the state and calls OnSwipeEnded.
 * Subclasses override these hooks.
 */
using UnityEngine;

namespace Utils
{
	public abstract class Swipe : MonoBehaviour
	{
        private AudioManager audioManager;

		/// <summary>
		/// Keeps the last OnSwipe result, so frames with no movement leave it unchanged; it is
		/// reset to false when the touch ends.
		/// </summary>
		public bool SwipeValid
		{
			get;
			private set;
		}		

		protected bool canSwipe;

		private Vector2 lastTouchPosition;

        [SerializeField]
        protected AudioAsset audioAsset;

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void PlaySound()
        {
            if(audioAsset != null)
            {
                audioManager.Play(audioAsset);
            }
        }
		
		protected virtual void Update()
		{
			if (!canSwipe)
			{
				if (Input.touches.Length > 0)
				{
					// Seeding lastTouchPosition here makes the first delta measure from where the
					// touch began.
					lastTouchPosition = Input.GetTouch(0).position;
					canSwipe = CanSwipe(lastTouchPosition);
					if (canSwipe)
					{
						OnSwipeStarted(lastTouchPosition);
					}
				}
			}

			if (canSwipe)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				{
					canSwipe = false;
					SwipeValid = false;
					OnSwipeEnded(lastTouchPosition);
				}
				else if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					// The delta is per frame and in screen pixels, not measured from the start of
					// the swipe.
					Vector2 delta = (Input.GetTouch(0).position - lastTouchPosition);
					lastTouchPosition = Input.GetTouch(0).position;
					SwipeValid = OnSwipe(delta);
				}
			}
		}

		protected virtual void OnSwipeStarted(Vector2 position) { }

		protected virtual void OnSwipeEnded(Vector2 position) { }

		protected virtual bool OnSwipe(Vector2 delta)
		{
			return true;
		}

		protected virtual bool CanSwipe(Vector2 position)
		{
			return true;
		}
	}
}
