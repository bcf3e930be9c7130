/*
 * Event types carrying the GameObject that was tapped or released; the target is fixed at
 * construction and can only be read afterwards.
 * Tap polls the input each frame: a press that begins inside its area calls OnTap, and the end of
 * that press, wherever it ends, calls OnTapReleased. Subclasses add their response by overriding.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Utils
{
    public class TapEvent : IEvent
    {
        public TapEvent(GameObject target)
        {
            Target = target;
        }
        
        public GameObject Target { get; private set; }
    }

    public class TapReleasedEvent : IEvent
    {
        public TapReleasedEvent(GameObject target)
        {
            Target = target;
        }

        public GameObject Target { get; private set; }
    }

    public class Tap : MonoBehaviour
    {
        [SerializeField] protected Collider2D tapArea;
        /// <summary>
        /// Reads the tap in world space when set, in screen (UI) space otherwise.
        /// </summary>
        [SerializeField] protected bool convertToWorldPoint;
        [SerializeField] protected AnimationController animationController;
        /// <summary>
        /// Played on animationController on each tap; left empty, a tap plays nothing.
        /// </summary>
        [SerializeField, AnimationKey] private string tapAnimation;

        protected AudioManager audioManager;

        private bool tapping;

        /// <summary>
        /// Fetches the audio manager here because subclasses declare their own Awake or Start,
        /// which would hide the base one.
        /// </summary>
        protected void OnEnable()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        /// <summary>
        /// A press only starts while the area's collider is enabled; its end is reported even
        /// outside the area, so a dragged object is always let go.
        /// </summary>
        protected virtual void Update()
        {
            if (tapping)
            {
                if (!TapUtils.IsHeld())
                {
                    tapping = false;
                    OnTapReleased();
                }
            }
            else if (tapArea.enabled)
            {
                Vector2 tapPosition = convertToWorldPoint ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();
                if (TapUtils.OnTapPressed(tapArea.bounds, tapPosition))
                {
                    tapping = true;
                    OnTap();
                }
            }
        }

        protected virtual void OnTap()
        {
            if (animationController != null && !string.IsNullOrEmpty(tapAnimation))
            {
                animationController.Play(tapAnimation);
            }

            GlobalEvents.Invoke(new TapEvent(gameObject));
        }

        protected virtual void OnTapReleased()
        {
            GlobalEvents.Invoke(new TapReleasedEvent(gameObject));
        }

        protected virtual void Reset()
        {
            tapArea = GetComponent<Collider2D>();
        }
    }
}
