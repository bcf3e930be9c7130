/*
 * Tracks which JigsawElements from an inventory have locked and drives the responses to them.
 * Awake collects the elements. Every LateUpdate first handles newly locked pieces: it raises the
 * placement event, switches a spine slot, plays an animation and can hide the piece. It then
 * checks whether every element is done. Completion fires once: it raises the completion event,
 * spawns balloons, disables this component and schedules the closing animation after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;
using Princess;

namespace Utils
{
    public class Jigsaw : MonoBehaviour
    {
        public delegate void OnJigsawComplete();
        public event OnJigsawComplete onJigsawCompleteEvent = () => { /* NOP */ };

        public delegate void OnElementPlaced( JigsawElement element );
        public event OnElementPlaced onElementPlacedEvent = element => { /* NOP */ };

        [SerializeField] private GeneralGameboardFunctions gameboard;
        [SerializeField] private Inventory inventory;
        [SerializeField] private InventorySpawner spawner;
        [SerializeField] bool activateAnimObject;
        [SerializeField] AnimationController animationController;
        [SerializeField] List<string> orderedAnimations = new List<string>();
        [SerializeField] string completeEvent;
        [SerializeField] private bool destroyOnLock = true;
        [SerializeField] private float delay;
        [SerializeField] private SlotsChanger slotChanger;
        [SerializeField] private GameObject enableOnCompletion;
        /// <summary>
        /// Holds all JigsawElements found in the inventory at Awake; their count defines
        /// completion.
        /// </summary>
        private List<JigsawElement> elements;
        /// <summary>
        /// Holds the elements already handled, which stops a locked piece from being processed
        /// again on later frames.
        /// </summary>
        private List<JigsawElement> completedElements;
        private bool done;

        public IEnumerable<JigsawElement> Elements
        {
            get { return this.elements; }
        }

        public IEnumerable<JigsawElement> CompletedElements
        {
            get { return this.completedElements; }
        }

        public IEnumerable<JigsawElement> AvailableElements
        {
            get
            {
                // Works on a copy, so the caller never alters the internal list.
                List<JigsawElement> elements = new List<JigsawElement>(this.elements);
                
                foreach (JigsawElement completedElement in this.completedElements)
                    elements.Remove(completedElement);
                
                return (elements);
            }
        }

        public bool DestroyOnLock
        {
            get { return (this.destroyOnLock); }
            set { this.destroyOnLock = value; }
        }

        protected void Awake()
        {
            this.elements = new List<JigsawElement>();
            this.completedElements = new List<JigsawElement>();
            
            this.InitializeElements();
        }

        protected virtual void LateUpdate()
        {
            this.HandlePlacedElements();
            this.CheckForCompletion();
        }

        private void InitializeElements()
        {
            foreach (InventoryItem item in inventory.Items)
            {
                // Accepts both subclasses and JigsawElement itself; any other item is logged and
                // left out, so it cannot hold back completion.
                if (item.GetType().IsSubclassOf(typeof(JigsawElement)) || item.GetType() == typeof(JigsawElement))
                    elements.Add(item as JigsawElement);
                else
                    Debug.LogException(new ArgumentException("[Jigsaw] Invalid item in inventory"), item);
            }
        }

        private void HandlePlacedElements()
        {
            foreach (JigsawElement element in this.elements)
            {
                if (element.Locked && !completedElements.Contains(element))
                {
                    // Listeners see the element before it is added to completedElements.
                    this.onElementPlacedEvent.Invoke(element);
                    this.completedElements.Add(element);
                    if (slotChanger != null && element.SpineSlot != string.Empty)
                        slotChanger.ActivateSlot(element.SpineSlot, element.SpineAttachment, element);
                    
                    // An element's own animation plays only when no ordered list is set. Otherwise
                    // each placement takes the next ordered animation, except the final placement.
                    // For example, with 3 elements and 2 ordered names, the first two placements
                    // play them in turn and the third plays none, because completedElements then
                    // equals elements.
                    if (element.AnimationToPlay != string.Empty || orderedAnimations.Count > 0)
                    {
                        if (element.AnimationToPlay != string.Empty && orderedAnimations.Count == 0)
                        {
                            animationController.Play(element.AnimationToPlay);
                        }
                        else if (completedElements.Count < elements.Count)
                        {
                            animationController.Play(orderedAnimations[0]);
                            orderedAnimations.Remove(orderedAnimations[0]);
                        }
                    }
                    
                    if (this.destroyOnLock)
                        element.gameObject.SetActive(false);
                }
            }
        }
        
        private void CheckForCompletion()
        {
            // The done flag keeps this from firing twice; with no elements at all, completion
            // happens on the first LateUpdate.
            if (this.completedElements.Count >= this.elements.Count && !done)
            {
                done = true;
                Debug.Log("Completed");
                this.onJigsawCompleteEvent.Invoke();
                gameboard.SpawnBalloons();
                enabled = false;
                // Invoke finds the method by its name, so renaming PlayCompleteAnimation without
                // changing this string stops the closing animation.
                Invoke("PlayCompleteAnimation", delay);
            }
        }

        private void PlayCompleteAnimation()
        {
            if (animationController != null)
            {
                if (activateAnimObject)
                    animationController.gameObject.SetActive(true);
                animationController.Play(this.completeEvent);
            }

            if (enableOnCompletion != null)
                enableOnCompletion.SetActive(true);
        }
    }
    
}
