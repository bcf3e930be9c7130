/*
 * Raises onSwipeValid when every enabled Swipe in conditions currently reports SwipeValid. Update
 * combines the results each frame, and OnSwipe plays the optional sound and raises the event.
 */
using UnityEngine;

namespace Utils
{
    public class MultiConditionalSwipe : MonoBehaviour
    {
        public delegate void OnSwipeValid();
        public event OnSwipeValid onSwipeValid;

        [SerializeField]
        private AudioAsset audioAsset;
        [SerializeField]
        private Swipe[] conditions;

        private AudioManager audioManager;

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        protected void Update()
        {
            // Starts true, so with no conditions, or none enabled, OnSwipe fires every frame.
            bool conditionsValid = true;
            foreach (Swipe condition in conditions)
            {
                if (condition.enabled)
                {
                    conditionsValid &= condition.SwipeValid;
                    Debug.Log(condition + ":" + conditionsValid);
                }
            }

            // Checked every frame, so while all conditions stay valid, the sound and the event
            // repeat each frame.
            if (conditionsValid)
            {
                OnSwipe();
            }
        }

        protected virtual void OnSwipe()
        {
            if(audioAsset != null)
            {
                audioManager.Play(audioAsset);
            }

            if (onSwipeValid != null)
            {
                onSwipeValid();
            }
        }
    }
}
