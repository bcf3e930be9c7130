/*
 * Runs a memory game over the MemoryElement items of an inventory, grouped by ID into sets. Each
 * frame, Update opens clicked cards and records them as selected, counts locked cards as
 * completed, and ends the game once all cards are completed. Cards report finished opening flips
 * through onOpenedEvent. Once two cards are open, the first two selected IDs are compared: a match
 * locks the open cards, and a mismatch closes them one second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{

    public class MemoryGame : MonoBehaviour
    {
        public delegate void OnMemoryComplete();

        public delegate void OnSetCompleted(IEnumerable<MemoryElement> elements);

        [SerializeField]
        private GameObject enableOnComplete;

        [SerializeField]
        private AnimationController controller;

        [SerializeField]
        private string completeAnimation;

        [SerializeField]
        private string correctAnimation;

        [SerializeField]
        private string incorrectAnimation;

        [SerializeField]
        private AudioAsset completeSound;

        [SerializeField]
        private AudioAsset correctSound;

        [SerializeField]
        private AudioAsset incorrectSound;

        [SerializeField]
        private Inventory inventory;

        /// <summary>
        /// Cards grouped by ID. Awake disables the game if any ID holds only one card.
        /// </summary>
        private Dictionary<int, List<MemoryElement>> elements;
        private List<MemoryElement> completedElements;
        private List<MemoryElement> selectedElements;
        private List<MemoryElement> openElements;

        private AudioManager audioManager;

        public event OnSetCompleted onSetCompletedEvent = a => { };

        /// <summary>
        /// Counted in Awake from valid items. If there are none it stays 0, and the first Update
        /// already ends the game.
        /// </summary>
        private int totalCards;
            
        protected void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
            elements = new Dictionary<int, List<MemoryElement>>();
            completedElements = new List<MemoryElement>();
            selectedElements = new List<MemoryElement>();
            openElements = new List<MemoryElement>();

            foreach (var item in inventory.Items)
            {
                // This is an exact type match, so a subclass of MemoryElement is logged and
                // skipped like any other item.
                if (item.GetType() == typeof(MemoryElement))
                {
                    var memoryElement = item as MemoryElement;
                    if (!elements.ContainsKey(memoryElement.ID))
                    {
                        elements.Add(memoryElement.ID, new List<MemoryElement>());
                    }
                    var list = elements[memoryElement.ID];
                    list.Add(memoryElement);
                    // Each card reports here when its opening flip finishes.
                    memoryElement.onOpenedEvent += OpenMemoryCardEventHandler;
                    totalCards++;
                }
                else
                {
                    Debug.LogException(new ArgumentException("[Memory] Invalid item in inventory"), item);
                }
            }

            foreach (var kvp in elements)
            {
                // A lone card could never be matched, so the component is disabled and Update
                // stops polling.
                if (kvp.Value.Count == 1)
                {
                    Debug.LogException(new ArgumentException("[Memory] There's just 1 element with ID " + kvp.Key));
                    enabled = false;
                }
            }
        }

        protected virtual void Update()
        {
            // CheckForCompletion runs last, so it sees cards locked earlier in the same frame.
            CheckElementsOpen();
            CheckElementsCompletion();
            CheckForCompletion();
        }

        private void CheckElementsCompletion()
        {
            foreach (var kvp in elements)
            {
                foreach (var item in kvp.Value)
                {
                    // The Contains check keeps duplicates out, so the count can reach totalCards
                    // exactly.
                    if (item.IsLocked && !completedElements.Contains(item))
                    {
                        completedElements.Add(item);
                    }
                }
            }
        }

        private void CheckElementsOpen()
        {
            foreach (var kvp in elements)
            {
                foreach (var item in kvp.Value)
                {
                    // Open clears the card's clicked flag, so each click is consumed once. If two
                    // cards are selected but not both open yet, the click stays pending for a
                    // later frame.
                    if (item.IsClicked && !item.IsClosing && !completedElements.Contains(item) && selectedElements.Count != 2)
                    {
                        item.Open();
                        selectedElements.Add(item);
                    }
                    else if (item.IsClicked && !item.IsClosing && !completedElements.Contains(item) && openElements.Count == 2)
                    {
                        // Cancelling the pending delayed close stops it from firing later against
                        // the next pair.
                        CancelInvoke("CloseOpenCards");
                        CloseOpenCards();
                        item.Open();
                        selectedElements.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// The second open card triggers the comparison.
        /// </summary>
        private void OpenMemoryCardEventHandler(MemoryElement element)
        {
            openElements.Add(element);
            if (openElements.Count > 1)
            {
                CheckOpenElements();
            }
        }

        private void CheckOpenElements()
        {
            // Each open card was added to selectedElements when it was opened, so the first two
            // entries are the pair being compared.
            if (selectedElements[0].ID == selectedElements[1].ID)
            {
                CompleteCardSet();
                if (correctSound != null)
                {
                    audioManager.Play(correctSound);
                }
            }
            else
            {
                if (incorrectSound != null)
                {
                    audioManager.Play(incorrectSound);
                }
                if (controller != null)
                {
                    controller.Play(incorrectAnimation);
                }
                // The one-second delay keeps the mismatched pair visible; a third click handled in
                // CheckElementsOpen can cancel it and close at once.
                Invoke("CloseOpenCards", 1.0f);
            }
        }

        private void CheckForCompletion()
        {
            // Using >= lets a count of 0 pass. Disabling the component stops Update, so the end
            // feedback plays once.
            if (completedElements.Count >= totalCards)
            {
                if (controller != null)
                {
                    controller.Play(completeAnimation);
                }
                if (enableOnComplete != null)
                {
                    enableOnComplete.SetActive(true);
                }
                if (completeSound != null)
                {
                    audioManager.Play(completeSound);
                }
                enabled = false;
            }
        }

        private void CompleteCardSet()
        {
            // Locks each open card and removes it from the selection, so a new pair can be picked.
            foreach (var element in openElements)
            {
                element.IsLocked = true;
                element.Complete();
                selectedElements.Remove(element);
            }
            if (controller != null && correctAnimation != string.Empty)
            {
                controller.Play(correctAnimation);
            }
            // Listeners get the live openElements list, which is cleared on the next line; they
            // must copy it to keep it.
            onSetCompletedEvent(openElements);
            openElements.Clear();
        }

        private void CloseOpenCards()
        {
            // Needs at least two open cards; a single open card is left as it is.
            if (openElements.Count > 1)
            {
                foreach (var element in openElements)
                {
                    element.Close();
                    selectedElements.Remove(element);
                }
                openElements.Clear();
            }
        }
    }

}
