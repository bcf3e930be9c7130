/*
 * Turns taps inside a 2D collider into clicks by polling each frame in Update, using world or UI
 * tap positions as chosen by type. A press inside the area records the finger position and plays
 * the press sound. A release that stays within wiggleRoom of that position plays the release
 * sound, then either fires onClickedEvent and OnClick at once or, when a parental lock is set,
 * shows the lock and waits for DisableLock. Subclasses add their action by overriding OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Utils
{
	public class Button : MonoBehaviour
	{
		public delegate void OnClicked();
		/// <summary>
		/// Starts with an empty handler, so invoking it with no subscribers does nothing instead of
		/// throwing.
		/// </summary>
		public event OnClicked onClickedEvent = () => {};

        enum ButtonType
        {
            WORLD,
            UI
        }

        [SerializeField] private ButtonType type;
        [SerializeField] private Collider2D area;
        [SerializeField] private AudioAsset pressAudio;
        [SerializeField] private AudioAsset releaseAudio;
        [SerializeField] private ParentalLock  parentalLock;
        [SerializeField] protected AudioAsset fadeOutSound;
        [SerializeField] protected AudioAsset fadeInSound;
        /// <summary>
        /// Largest distance allowed between the press and release positions: with 0.15, a release
        /// 0.1 away counts as a click and one 0.2 away does not.
        /// </summary>
        [SerializeField] protected float wiggleRoom = 0.15f;

        protected AudioManager audioManager;

		private AudioChannel audioChannel;
        private Vector3 oldFingerPos;
        private bool tapping;
        private bool tapReleased;

        protected virtual void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        /// <summary>
        /// Subscribed to the lock's correct-answer event, so it runs after the check is passed:
        /// performs the click, raises the event, then calls DisplayParentalLock again.
        /// </summary>
        protected virtual void DisableLock()
        {
            OnClick();

            if (onClickedEvent != null)
            {
                onClickedEvent();
            }

            DisplayParentalLock();
        }

        protected virtual void TriggerOnClick()
        {
            onClickedEvent();
        }

        protected virtual void DisplayParentalLock()
        {
            parentalLock.DisplayParentalLock();
        }

		protected void Update()
		{

            Vector2 tapPosition = type == ButtonType.WORLD ? TapUtils.GetWorldTapPosition() : TapUtils.GetUITapPosition();

			tapReleased = TapUtils.OnTapReleased(area.bounds, tapPosition);

			if (tapping)
			{
				if (tapReleased && Vector2.Distance(oldFingerPos, tapPosition) < wiggleRoom)
                {
                    if (releaseAudio != null)
                    {
                        PlayAudio(releaseAudio);
                    }
					
                    if (parentalLock == null && onClickedEvent != null)
                    {
                        onClickedEvent();
                        OnClick();
                    }
                    else
                    {
                        parentalLock.onAnswerCorrect += DisableLock;
                        DisplayParentalLock();
                    }
                }
			}
			else
			{
				tapping = TapUtils.OnTapPressed(area.bounds, tapPosition);
				
				if (tapping) 
				{
					oldFingerPos = tapPosition;
                    if (pressAudio != null)
                    {
                        PlayAudio(pressAudio);
                    }
				}
			}

			// Overwrites tapping every frame with TapUtils.OnTap for the area, so the value set in
			// the press branch only decides whether this frame records the start position and
			// plays the press sound.
			tapping = TapUtils.OnTap(area.bounds, tapPosition);
		}

		protected void Reset()
		{
			area = GetComponent<Collider2D>();	
		}

        protected virtual void OnClick()
        {
        }

        /// <summary>
        /// Keeps one channel per button: the first sound creates it through the audio manager, and
        /// later sounds stop that channel before playing on it.
        /// </summary>
        private void PlayAudio(AudioAsset audio)
        {
            if (audioChannel == null)
            {
                audioChannel = audioManager.Play(audio, false);
            }
            else
            {
                audioChannel.Stop();
                audioChannel.Play(audio, false);
            }
        }
	}
}
