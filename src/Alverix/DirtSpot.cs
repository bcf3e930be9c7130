/*
 * Counts swipes over a dirt area and, once enough spaced-out swipes have landed, raises
 * onRemoveDirt with itself so a listener can clear it. A swipe is accepted only after the cooldown
 * set by the previous accepted swipe has passed. Accepted swipes add to the count until it reaches
 * swipesRequired, and the next accepted swipe then fires the event and plays a sound. When a
 * draggable is assigned, swipes count only while it is being dragged.
 */
using UnityEngine;
using UnityEngine.Events;
using Utils;

namespace Alverix {
    public class DirtSpot : AreaSwipe {

        public delegate void OnDirtSpotSwiped(DirtSpot value);
        public event OnDirtSpotSwiped onRemoveDirt;

        [SerializeField]
        string spineSlot;
        public string SpineSlot {
            get { return spineSlot; }
        }

        [SerializeField]
        string spineAttachment;
        public string SpineAttachment {
            get { return spineAttachment; }
        }

        [SerializeField]
        int swipesRequired;
        /// <summary>
        /// Accepted swipes so far; this class never resets it, so once the count reaches
        /// swipesRequired, every later accepted swipe fires the event again.
        /// </summary>
        int currentSwipeCount;
        [SerializeField]
        Draggable draggable;
        public Draggable MyDraggable {
            set { draggable = value; }
        }

        [SerializeField]
        float swipeDelay;
        /// <summary>
        /// Absolute Time.time before which swipes are ignored; e.g. a swipeDelay of 0.5 at time 10
        /// blocks swipes until 10.5.
        /// </summary>
        float currentSwipeDelay;

        [SerializeField]
        GameObject objectToActivate;

		void OnEnable () {
            // Re-arms swiping each time the object is enabled.
            canSwipe = true;
		}

        protected override void OnAreaSwipe(Vector2 delta) {
            if (draggable != null) {
                if (draggable.IsDragging) {
                    if (currentSwipeDelay < Time.time) {
                        // With no listener attached, the event cannot fire, so the count keeps
                        // growing instead.
                        if (currentSwipeCount >= swipesRequired && onRemoveDirt != null) {
                            if (objectToActivate != null) {
                                objectToActivate.SetActive(true);
                            }
                            onRemoveDirt(this);
                            PlaySound();
                            Debug.Log("swiped!" + currentSwipeCount);
                        } else {
                            currentSwipeDelay = Time.time + swipeDelay;
                            currentSwipeCount++;
                        }
                    }
                }
            } else {
                if (currentSwipeDelay < Time.time) {
                    if (currentSwipeCount >= swipesRequired && onRemoveDirt != null) {
                        onRemoveDirt(this);
                        PlaySound();
                    } else {
                        currentSwipeDelay = Time.time + swipeDelay;
                        currentSwipeCount++;
                    }
                }
            }
        }
	}
}
