/*
 * Plays an asset every time this component is enabled, using the AudioManager fetched from
 * Dependencies in Awake.
 */
namespace Utils
{
    using UnityEngine;

    public class PlaySoundOnEnable : MonoBehaviour
    {
        private AudioManager audioManager;
        
        [SerializeField]
        private AudioAsset asset;

        [SerializeField]
        private bool loop;
     

        private void Awake()
        {
            audioManager = Dependencies.Get<AudioManager>();
        }

        /// <summary>
        /// Plays directly on the free channel when one is returned and unclaimed; when none is
        /// returned, or the one returned is claimed, AudioManager.Play chooses the channel.
        /// </summary>
        private void OnEnable()
        {
            AudioChannel channel = audioManager.GetAvailableChannel();
            if(channel == null)
            {
                audioManager.Play(asset, loop);
            }else if(!channel.IsClaimed)
            {
                channel.Play(asset, loop);
            }else
            {
                audioManager.Play(asset, loop);
            }
        }
    }
}
