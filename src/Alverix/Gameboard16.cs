/*
 * Drives a chest puzzle in stages. Dragging every SpotChecker clear enables the draggable keys and
 * the chest collider. Separately, tapping every bobbing TapKey fills the key container sprites and
 * then enables the plank colliders. Each draggable key dropped near the chest plays the next chest
 * animation, and after the last key CompleteGameboard plays one more animation after delay
 * seconds. keyCounter and animationCounter walk through keyContainers and chestAnimationKeys in
 * step with these events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Alverix
{
    public class Gameboard16 : MonoBehaviour
    {
        [SerializeField] private Collider2D chestCollider;
        [SerializeField] private AnimationController animationController;
        [SerializeField] private Sprite keySprite;
        [SerializeField] private int delay;
        [SerializeField] private string[] chestAnimationKeys;
        [SerializeField] private List<TapKey> tapKeys;
        [SerializeField] private List<DraggableKey> draggableContainerKeys;
        [SerializeField] private List<SpotChecker> spotCheckers;
        [SerializeField] private Collider2D[] plankColliders;
        [SerializeField] private SpriteRenderer[] keyContainers;
        [SerializeField] private Collider2D[] keyContainerColliders;

        private int keyCounter;
        private int animationCounter;

        private void Start()
        {
            foreach (TapKey key in tapKeys)
            {
                key.onKeyTapped += AddKey;
            }

            foreach (SpotChecker spot in spotCheckers)
            {
                spot.onSpotChecked += RemoveSpot;
            }
        }

        private void AddKey(TapKey key)
        {
            // The guard ignores taps from keys that have already been collected.
            if (tapKeys.Contains(key))
            {
                // keyContainers needs at least as many entries as tapKeys holds at the start. The
                // n-th key collected fills container n - 1, whichever key it was.
                keyContainers[keyCounter].sprite = keySprite;
                key.gameObject.SetActive(false);
                tapKeys.Remove(key);
                if (tapKeys.Count <= 0)
                {
                    EnablePlankRemoval();
                }
                keyCounter++;
            }
        }

        private void RemoveSpot(SpotChecker spot)
        {
            spotCheckers.Remove(spot);
            if (spotCheckers.Count <= 0)
            {
                EnableKeys();
            }
        }

        private void EnablePlankRemoval()
        {
            for (int i = 0; i < plankColliders.Length; i++)
            {
                plankColliders[i].enabled = true;
            }
        }

        private void EnableKeys()
        {
            for (int i = 0; i < keyContainerColliders.Length; i++)
            {
                // Indexes draggableContainerKeys by the collider count, so that list must be at
                // least as long as keyContainerColliders.
                draggableContainerKeys[i].onChestEnter += KeyInChest;
                keyContainerColliders[i].enabled = true;
            }
            chestCollider.enabled = true;
        }

        private void KeyInChest(DraggableKey key)
        {
            // DraggableKey fires on every frame it is near the chest. Removing the key below turns
            // later calls for it into no-ops.
            if (draggableContainerKeys.Contains(key))
            {
                key.gameObject.SetActive(false);
                // chestAnimationKeys needs one more entry than there are draggable keys. With 3
                // keys, KeyInChest plays indexes 0 to 2 and CompleteGameboard plays index 3.
                animationController.Play(chestAnimationKeys[animationCounter]);
                animationCounter++;
                draggableContainerKeys.Remove(key);
                if (draggableContainerKeys.Count <= 0)
                {
                    // Invoke finds the method by its name string, so renaming CompleteGameboard
                    // breaks this call. delay is a whole number of seconds.
                    Invoke("CompleteGameboard", delay);
                }
            }
        }

        private void CompleteGameboard()
        {
            animationController.Play(chestAnimationKeys[animationCounter]);
        }

    }

}
