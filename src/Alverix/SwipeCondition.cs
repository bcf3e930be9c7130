/*
 * Counts swipes, optionally only while a drag item is held, and advances through rounds each time
 * swipesToComplete swipes build up. Each finished round plays that round's action animation and
 * activates that round's object. After roundsRequired rounds, further swipes activate the
 * completion object and can reset the drag item.
 */
using UnityEngine;
using Utils;

namespace Alverix {
    public class SwipeCondition : MultiConditionalSwipe {
        
        int swipesDone;

        [SerializeField]
        int swipesToComplete;
        [SerializeField]
        int roundsRequired;

        [SerializeField]
        AnimationController animationController;
        [SerializeField]
        string[] idleAnimations;
        [SerializeField]
        string[] actionAnimations;

        [SerializeField]
        GameObject[] gameobjectToActivateRounds;
        [SerializeField]
        GameObject gameobjectToActivateOnCompletion;
        bool needDragItem;
        [SerializeField]
        Draggable swipeDragItem;
        [SerializeField]
        bool resetSwipeOnComplete;

        int rounds;

        void Start () {
            if (swipeDragItem != null) {
                needDragItem = true;
            }
        }

        protected override void OnSwipe () {
            base.OnSwipe();

            // With a drag item assigned, swipes made while it isn't being dragged are not counted,
            // though HandleSwipes still runs.
            if (needDragItem) {
                if (swipeDragItem.IsDragging) {
                    swipesDone++;
                }
            } else {
                swipesDone++;
            }
            HandleSwipes();
        }

        void HandleSwipes () {
            // After the last round, the next swipe reaches the completion branch whether or not it
            // was counted.
            if (rounds < roundsRequired) {
                if (swipesDone >= swipesToComplete) {
                    swipesDone = 0;

                    if (animationController != null) {
                        // actionAnimations and gameobjectToActivateRounds are indexed by the
                        // current round, so each needs at least roundsRequired entries.
                        animationController.Play(actionAnimations[rounds]);
                    }

                    if (gameobjectToActivateRounds[rounds] != null) {
                        gameobjectToActivateRounds[rounds].SetActive(true);
                    }
                    rounds++;
                }
            } else {
                if (gameobjectToActivateOnCompletion != null) {
                    gameobjectToActivateOnCompletion.SetActive(true);
                }
                // Requires swipeDragItem to be assigned whenever resetSwipeOnComplete is set.
                if (resetSwipeOnComplete) {
                    swipeDragItem.OnDragComplete();
                }
            }
        }
    }
}
