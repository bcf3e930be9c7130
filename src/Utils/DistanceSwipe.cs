/*
 * Counts a swipe as complete once the finger has moved far enough from where the swipe started.
 * OnSwipeStarted records the start, OnSwipe adds the absolute size of each frame's movement to
 * position and measures the length from the start, and OnSwipeEnded can restart the measurement.
 * On completion it calls OnSwipeComplete for subclasses and plays audioAsset.
 */
using UnityEngine;

namespace Utils
{
    public class DistanceSwipe : Swipe
    {
        [SerializeField]
        protected float distance;
        [SerializeField]
        protected bool resetOnEnd = false;
        [SerializeField]
        protected bool resetOnSwipeComplete = false;

        private AudioManager audioManager;

        /// <summary>
        /// Null means no swipe is being measured, and OnSwipe then reports false.
        /// </summary>
        protected Vector2? startPosition;
        protected Vector2 position;

        private void Start()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected override void OnSwipeStarted(Vector2 position)
        {
            // A start that is already set is kept, so with resetOnEnd off, the distance keeps
            // adding up across separate touches.
            if (startPosition == null)
            {
                startPosition = position;
                this.position = position;
            }
        }

        protected override void OnSwipeEnded(Vector2 position)
        {
            if (resetOnEnd)
            {
                // If a finger is still down, measuring restarts from touch 0; otherwise the next
                // touch sets a fresh start.
                if (Input.touchCount > 0)
                {
                    Vector2 touchPos = Input.GetTouch(0).position;
                    startPosition = touchPos;
                    this.position = touchPos;
                }
                else
                {
                    startPosition = null;
                }
            }
        }

        protected sealed override bool OnSwipe(Vector2 delta)
        {
            if (startPosition == null)
            {
                return false;
            }

            // Absolute values make back-and-forth moves add up instead of cancelling: from a start
            // of (100, 100), deltas (4, -3) then (-5, 2) give (109, 105).
            position += new Vector2(Mathf.Abs(delta.x), Mathf.Abs(delta.y));

            float dist = (position - startPosition.Value).magnitude;
            // The length is compared to distance. With distance 3, the example above, with a
            // length of about 10.3, completes.
            if (dist >= distance)
            {
                OnSwipeComplete();

                // Without resetOnSwipeComplete, the start stays, so every later move also passes
                // and completes again.
                if (resetOnSwipeComplete)
                {
                    if (Input.touchCount > 0)
                    {
                        Vector2 touchPos = Input.GetTouch(0).position;
                        startPosition = touchPos;
                        position = touchPos;
                    }
                    else
                    {
                        startPosition = null;
                    }
                }
                audioManager.Play(audioAsset);
                return true;
            }

            return false;
        }

        protected virtual void OnSwipeComplete()
        {
        }
    }
}
