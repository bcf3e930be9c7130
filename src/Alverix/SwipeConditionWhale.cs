/*
 * Runs a cleaning board. When an IntroCompleted animation stop event arrives, all dirt spots are
 * shown and the static sponge is swapped for the draggable one. Each dirt spot that reports
 * removal has its slot attachment applied through the slot changer, is hidden and is dropped from
 * the list. Once the list is empty, the completion animation plays after delay seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Alverix {
    public class SwipeConditionWhale : MonoBehaviour {

        [SerializeField]
        LocalEvents localEvent;
        [SerializeField]
        AnimationController animationController;

        [SerializeField]
        protected List<DirtSpot> dirtSpots;

        [SerializeField]
        SlotsChanger slotChanger;

        [SerializeField]
        string completeAnimation;

        [SerializeField]
        int delay;

        [SerializeField]
        GameObject sponge;
        [SerializeField]
        protected GameObject draggableSponge;

        /// <summary>
        /// Subscribes only in Start, so spots must already be in the list by then; the list later
        /// shrinks as spots clear.
        /// </summary>
        protected virtual void Start () {
            foreach (DirtSpot dirtSpot in dirtSpots) {
                dirtSpot.onRemoveDirt += RemoveDirt;
            }
        }

        protected void OnEnable () {
            // The listener follows the enable state, so an intro event sent while this component
            // is disabled does not set up the board.
            localEvent.AddListener<AnimationStopEvent>(AnimationStopEvents);
        }

        protected void OnDisable () {
            localEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
        }

        void AnimationStopEvents (AnimationStopEvent evt) {

            switch (evt.Key) {
                case "IntroCompleted":

                    InitGameboard();
                    break;
            }
        }

        void InitGameboard () {
            foreach (DirtSpot dirt in dirtSpots) {
                dirt.gameObject.SetActive(true);
            }
            sponge.SetActive(false);
            draggableSponge.SetActive(true);
        }

        void RemoveDirt (DirtSpot dirtSpot) {
            if (slotChanger != null) {
                slotChanger.ActivateSlot(dirtSpot.SpineSlot, dirtSpot.SpineAttachment, dirtSpot);
            }
            dirtSpot.gameObject.SetActive(false);
            dirtSpots.Remove(dirtSpot);

            if (dirtSpots.Count <= 0) {
                Invoke("GameCompleted", delay);
            }
        }

        void GameCompleted () {
            animationController.Play(completeAnimation);
        }
	}
}
