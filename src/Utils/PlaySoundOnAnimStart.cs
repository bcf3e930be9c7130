/*
 * When the owning clip starts, waits delay seconds in a coroutine and then plays the asset once,
 * without looping, through the AudioManager from Dependencies.
 */
namespace Utils
{
    using UnityEngine;
    using System.Collections;

    public class PlaySoundOnAnimStart : AnimationComponent
    {
        private AudioManager audioManager;

        [SerializeField]
        private AudioAsset asset;

        [SerializeField]
        private float delay;

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        public override void OnStart(AnimationController animationController, IEventDispatcher eventDispatcher)
        {
            // Each start launches its own coroutine, so two starts within the delay play the sound
            // twice.
            StartCoroutine(PlayMySound());
        }

        IEnumerator PlayMySound()
        {
                yield return new WaitForSeconds(delay);
                audioManager.Play(asset, false);
        }
    }
}
