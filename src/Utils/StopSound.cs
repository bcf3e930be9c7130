/*
 * Stops one audio asset each time this object is enabled, using the AudioManager fetched in Awake,
 * which runs before OnEnable.
 */
using UnityEngine;

namespace Utils
{
    public class StopSound : MonoBehaviour
    {
        private AudioManager audioManager;
        [SerializeField] private AudioAsset disableThis;

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        private void OnEnable()
        {
            audioManager.Stop(disableThis);
        }
    }
}
