/*
 * Advances a tap game in rounds. Every tapsRequired taps finish one round and play that round's
 * action animation. Once roundsRequired rounds are done, further taps replay the completion
 * animation if it is enabled, on completeController when assigned and otherwise on the main
 * controller.
 */
using UnityEngine;
using Utils;

namespace Alverix {
    public class GameboardManager : Tap {

        [SerializeField]
        int tapsRequired;
        [SerializeField]
        int roundsRequired;

        [SerializeField]
        string[] idleAnimations;
        [SerializeField]
        string[] actionAnimations;
        [SerializeField]
        AnimationController controller;

        int taps;
        int rounds;

        [SerializeField]
        bool playCompleteAnimation;
        [SerializeField]
        string completeAnimation;
        [SerializeField]
        AnimationController completeController;

        protected override void OnTap () {
            base.OnTap();
            HandleTap();
        }

        void HandleTap () {
            // With tapsRequired 3 and roundsRequired 2, taps 3 and 6 finish the rounds and tap 7
            // reaches the completion branch.
            if (rounds != roundsRequired) {
                taps++;

                if (taps == tapsRequired) {
                    taps = 0;

                    if (actionAnimations.Length != 0) {
                        // Indexed by the round about to finish, so a non-empty actionAnimations
                        // needs at least roundsRequired entries.
                        controller.Play(actionAnimations[rounds]);
                    }

                    rounds++;
                }
            } else if (playCompleteAnimation) {
                if (completeController == null) {
                    controller.Play(completeAnimation);
                } else {
                    completeController.Play(completeAnimation);
                }
            }
        }
	}
}
