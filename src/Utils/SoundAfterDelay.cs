/*
 * Plays an audio asset delay seconds after each enable, optionally looping, and cancels the
 * pending play if the component is disabled first.
 */
using UnityEngine;

namespace Utils
{
    public class SoundAfterDelay : MonoBehaviour
    {
        private AudioManager audioManager;
        [SerializeField] private AudioAsset asset;
        [SerializeField] private bool loop;
        [SerializeField] private float delay;

        private void Awake()
        {
            // Awake runs before OnEnable, so the manager is ready when the first play is
            // scheduled.
            audioManager = Dependencies.Get<AudioManager>();
        }

        private void OnEnable()
        {
            Invoke("PlaySound", delay);
        }

        private void OnDisable()
        {
            CancelInvoke("PlaySound");
        }

        private void PlaySound()
        {
            audioManager.Play(asset, loop);
        }
    }
}
