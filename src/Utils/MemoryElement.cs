/*
 * A memory-game card that flips in two stages. Opening turns the connected card object to about 90
 * degrees and hides it, then spins this card's sprite from 270 around to 0; closing runs the same
 * steps in reverse. A click only sets the clicked flag, and MemoryGame polls IsClicked and calls
 * Open or Close. The close flag is shared by all four coroutines: setting it stops any opening
 * coroutine at its next step, and only the end of the closing sequence clears it.
 */
using System.Collections;
using UnityEngine;

namespace Utils
{
    public class MemoryElement : SpawnableInventoryItem
    {
        public delegate void OnClosed(MemoryElement element);

        public delegate void OnComplete(MemoryElement element);

        public delegate void OnOpened(MemoryElement element);

        [SerializeField]
        private int id;

        [SerializeField]
        private Button button;

        [SerializeField]
        private SpriteRenderer sRenderer;

        [SerializeField]
        private float rotationSpeed = 5f;

        private AudioManager audioManager;

        [SerializeField]
        private AudioAsset cardTurnSound;

        [SerializeField]
        private AudioAsset cardOpenSound;

        /// <summary>
        /// Must be set through SetConnectedCard before Open or Close, since every flip coroutine
        /// rotates or toggles it.
        /// </summary>
        private GameObject connectedCard;
        /// <summary>
        /// Set by a click on a card that is not open, and cleared by Open or Close.
        /// </summary>
        private bool clicked;
        private bool open;
        /// <summary>
        /// True from Close until CloseBackCard finishes; while it is set, OpenBackCard and
        /// OpenThisCard do nothing or stop.
        /// </summary>
        private bool close;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event OnOpened onOpenedEvent = a => { };

        public event OnClosed onClosedEvent = a => { };

        public event OnComplete onCompleteEvent = a => { };

        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Locked means the button component is disabled; MemoryGame counts locked cards as
        /// completed.
        /// </summary>
        public bool IsLocked
        {
            get { return !button.enabled; }
            set { button.enabled = !value; }
        }

        public bool IsClicked
        {
            get { return clicked; }
        }

        public bool IsOpen
        {
            get { return open; }
        }

        public bool IsClosing
        {
            get { return close; }
        }

        public void SetConnectedCard(GameObject card)
        {
            connectedCard = card;
        }

        /// <summary>
        /// Fills both references from this object's own components when the component is added or
        /// reset in the editor.
        /// </summary>
        protected void Reset()
        {
            sRenderer = GetComponent<SpriteRenderer>();
            button = GetComponent<Button>();
        }

        protected void Awake()
        {
            // The face sprite stays hidden until the opening flip reaches this card.
            sRenderer.enabled = false;
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void OnEnable()
        {
            // The click handler is attached only while enabled and removed in OnDisable.
            button.onClickedEvent += OnClicked;
        }

        protected void OnDisable()
        {
            button.onClickedEvent -= OnClicked;
        }

        public void Open()
        {
            clicked = false;
            open = true;

            // Started by name; when it finishes, it chains into OpenThisCard.
            StartCoroutine("OpenBackCard");
        }

        IEnumerator OpenBackCard()
        {
            if (!close)
            {
                // One step per frame. With rotationSpeed 5, starting from 0, the angle goes 5, 10,
                // … 95, and reaching 95 ends the loop after 19 frames.
                while (connectedCard.transform.eulerAngles.y < 90 + rotationSpeed)
                {
                    if (!close)
                    {
                        connectedCard.transform.eulerAngles = connectedCard.transform.eulerAngles + new Vector3(0, 1, 0) * rotationSpeed;
                        yield return new WaitForEndOfFrame();
                    }
                    else
                    {
                        yield break;
                    }
                }
                // Reset to 0 before hiding, so the card lies flat when CloseBackCard shows it
                // again.
                connectedCard.transform.eulerAngles = new Vector3(0, 0, 0);
                connectedCard.SetActive(false);
                StartCoroutine("OpenThisCard");
            }
        }

        IEnumerator OpenThisCard()
        {
            if (!close)
            {
                sRenderer.enabled = true;
                // Starting at 270 makes the face turn through the last quarter toward 360, which
                // reads back as 0.
                transform.eulerAngles = new Vector3(0, 270, 0);
                // With speed 5 the angle climbs 275, 280, … 355, where the bound 354 stops it
                // before the snap to 0. The check after 358 ends early when a step lands just
                // short of the wrap.
                while (transform.eulerAngles.y < 359 - rotationSpeed)
                {
                    if (!close)
                    {
                        transform.eulerAngles = transform.eulerAngles + new Vector3(0, 1, 0) * rotationSpeed;
                        yield return new WaitForEndOfFrame();
                        if (transform.eulerAngles.y > 358)
                        {
                            break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                }
                transform.eulerAngles = new Vector3(0, 0, 0);
                connectedCard.SetActive(true);

                if (cardOpenSound != null)
                {
                    audioManager.Play(cardOpenSound);
                }

                // Raised only when the opening flip ran to the end without a Close interrupting
                // it.
                onOpenedEvent(this);
            }
        }

        /// <summary>
        /// Sets close first, which stops any opening coroutine at its next step. It clears open so
        /// a later click on this card counts again.
        /// </summary>
        public void Close()
        {
            close = true;

            Debug.Log("Closing Card");
            if (cardTurnSound != null)
            {
                audioManager.Play(cardTurnSound);
            }
            clicked = false;
            open = false;
            StartCoroutine("CloseThisCard");
        }

        IEnumerator CloseThisCard()
        {
            if (close)
            {
                connectedCard.SetActive(false);
                sRenderer.enabled = true;
                transform.eulerAngles = new Vector3(0, 0, 0);
                // The angle is reset to 0, so the first subtraction wraps it to 360 minus speed.
                // With speed 5 it goes 355, 350, … 270, 265, and the break below 270 ends the
                // loop.
                while (transform.eulerAngles.y > 270 - rotationSpeed || transform.eulerAngles.y < 1 + rotationSpeed)
                {
                    if (close)
                    {
                        transform.eulerAngles = transform.eulerAngles - new Vector3(0, 1, 0) * rotationSpeed;
                        yield return new WaitForEndOfFrame();
                        if (transform.eulerAngles.y < 270)
                        {
                            break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                }
                // The face is hidden and its rotation reset before the back card turns in.
                sRenderer.enabled = false;
                transform.eulerAngles = new Vector3(0, 0, 0);
                StartCoroutine("CloseBackCard");
            }
        }

        IEnumerator CloseBackCard()
        {
            if (close)
            {
                connectedCard.SetActive(true);
                connectedCard.transform.eulerAngles = new Vector3(0, 90, 0);
                // With speed 5 the back card goes from 90 to 85, … 5, where 5 > 6 fails and the
                // loop ends before the snap to 0.
                while (connectedCard.transform.eulerAngles.y > 1 + rotationSpeed)
                {
                    if (close)
                    {
                        connectedCard.transform.eulerAngles = connectedCard.transform.eulerAngles - new Vector3(0, 1, 0) * rotationSpeed;
                        yield return new WaitForEndOfFrame();
                    }
                    else
                    {
                        yield break;
                    }
                }
                connectedCard.transform.eulerAngles = new Vector3(0, 0, 0);
                // Clearing close only here means no Open can proceed until the whole closing
                // sequence has finished.
                close = false;

                onClosedEvent(this);
            }
        }

        /// <summary>
        /// Only raises onCompleteEvent; MemoryGame locks the card before calling this.
        /// </summary>
        public void Complete()
        {
            onCompleteEvent(this);
        }

        /// <summary>
        /// Ignored while the card is open. Otherwise it plays the turn sound and marks the card
        /// clicked, leaving the flip to whatever polls IsClicked.
        /// </summary>
        private void OnClicked()
        {
            if (!IsOpen)
            {
                if (cardTurnSound != null)
                {
                    audioManager.Play(cardTurnSound);
                }
                Debug.Log("[MemoryElement] click");
                clicked = true;
            }
        }
    }
}
