/*
 * A tap game where items must be tapped in index order, one per round. An AnimationStopEvent keyed
 * "IntroCompleted" enables taps and asks for the first item, and one keyed "ObjectGiven" asks for
 * the next. HandleTapElement checks the tapped id against roundCounter. A match disables taps,
 * hides the request cloud, plays the round's action animation and advances the round; a mismatch
 * plays playOnFail. Taps stay disabled until the next "ObjectGiven" event. After roundsRequired
 * rounds, the complete animation plays once completeDelay has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Alverix
{
    public class OrderedTapGame : MonoBehaviour
    {
        [SerializeField]
        protected GameObject askCloud;
        [SerializeField]
        protected SpriteRenderer itemCloudSprite;
        [SerializeField]
        protected AnimationController controller;
        /// <summary>
        /// Listeners are added in OnEnable and removed in OnDisable, so only an enabled game reacts
        /// to events.
        /// </summary>
        [SerializeField]
        protected LocalEvents localEvent;
        [SerializeField]
        protected SlotsChanger slotChanger;
        [SerializeField]
        protected AudioAsset playOnFailAudio;

        [SerializeField]
        private TapElement[] tapElements;
        [SerializeField]
        protected string[] idleAnimations;
        [SerializeField]
        protected string[] actionAnimations;
        /// <summary>
        /// tapElements and actionAnimations both need at least roundsRequired entries, because both
        /// are indexed by roundCounter.
        /// </summary>
        [SerializeField]
        protected int roundsRequired;
        [SerializeField]
        protected string playOnFail;
        [SerializeField]
        protected string completeAnimation;
        [SerializeField]
        protected int completeDelay;
        protected int roundCounter;

        private bool gameFinished;

        protected void OnEnable()
        {
            localEvent.AddListener<AnimationStopEvent>(AnimationStopEvents);
        }

        protected void OnDisable()
        {
            localEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
        }

        private void AnimationStopEvents(AnimationStopEvent evt)
        {
            switch (evt.Key)
            {
                case "IntroCompleted":
                    EnableTapElements(true);
                    AskNewItem();
                    break;
                case "ObjectGiven":
                    AskNewItem();
                    break;
            }
        }

        public virtual void EnableTapElements(bool value)
        {
            foreach (TapElement element in tapElements)
            {
                element.enabled = value;
            }
        }

        public virtual void HandleTapElement(int id)
        {
            // The expected id equals the number of rounds done. With roundsRequired 3, taps must
            // come as 0, 1, 2; tapping 1 first plays the fail animation.
            if (roundCounter == id)
            {
                EnableTapElements(false);
                askCloud.SetActive(false);
                controller.Play(actionAnimations[roundCounter]);
                roundCounter++;

                // The slot change runs only when a SlotsChanger is set and the tapped element has
                // both keys.
                if (slotChanger != null && tapElements[id].SlotKey != string.Empty && tapElements[id].AttachmentKey != string.Empty)
                {
                    slotChanger.ActivateSlot(tapElements[id].SlotKey, tapElements[id].AttachmentKey, tapElements[id]);
                }

                // For example, after the tap on id 2, roundCounter becomes 3, which equals
                // roundsRequired, so the game ends.
                if (roundCounter == roundsRequired)
                {
                    gameFinished = true;
                    // Invoke takes seconds, so completeDelay is a whole number of seconds.
                    Invoke("PlayCompleteAnimation", completeDelay);
                }
            }

            else if (playOnFail != string.Empty)
            {
                controller.Play(playOnFail);
            }

            else
            {
                // Reached when the tap is wrong and playOnFail is empty.
                Debug.LogWarning("[Ordered Tap Game] Rounds required not set and/or playOnFail animation not set on: " + gameObject.name);
            }
        }

        private void AskNewItem()
        {
            // gameFinished stops a late "ObjectGiven" from asking for an item past the last round,
            // where roundCounter would be past the end of tapElements.
            if(askCloud != null && !gameFinished)
            {
                if (!askCloud.activeInHierarchy)
                {
                    askCloud.SetActive(true);
                }

                // Shows the sprite of the element that is expected next.
                itemCloudSprite.sprite = tapElements[roundCounter].Sprite;
                EnableTapElements(true);
            }
        }
        
        private void PlayCompleteAnimation()
        {
            controller.Play(completeAnimation);
        }
    }
}
