/*
 * One playback slot of the AudioManager: an AudioSource on a GameObject of its own, set up from
 * the AudioAsset it plays. The GameObject belongs to no screen, so it lives until Dispose destroys
 * it; a later Play builds a fresh one. A channel that AudioManager.Play handed out stays claimed by
 * its caller until the manager releases it.
 */
namespace Utils
{
    using UnityEngine;

    public class AudioChannel
    {
        private readonly string name;
        private AudioSource audioSource;

        internal AudioChannel(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// True once AudioManager.Play has handed the channel to a caller, who may keep it and play
        /// on it again (as Button does); the manager then gives it to no other sound until
        /// StopAll(true) or Dispose releases it.
        /// </summary>
        public bool IsClaimed { get; internal set; }

        /// <summary>
        /// Asset last played on this channel, matched by AudioManager.Stop.
        /// </summary>
        internal AudioAsset Asset { get; private set; }

        internal bool IsPlaying
        {
            get
            {
                return audioSource != null && audioSource.isPlaying;
            }
        }

        /// <summary>
        /// Creates the source lazily. Unity's overloaded null check also treats a destroyed source as
        /// null, so a channel played after Dispose builds a new one.
        /// </summary>
        private AudioSource AudioSource
        {
            get
            {
                if (audioSource == null)
                {
                    audioSource = new GameObject(name).AddComponent<AudioSource>();
                }

                return audioSource;
            }
        }

        /// <summary>
        /// Sets the source from the asset and starts it, replacing whatever the channel played.
        /// </summary>
        /// <param name="asset">Sound to play.</param>
        /// <param name="loop">Whether the sound repeats until stopped.</param>
        public void Play(AudioAsset asset, bool loop)
        {
            AudioSource source = AudioSource;
            Asset = asset;
            source.clip = asset.AudioClip;
            source.outputAudioMixerGroup = asset.AudioMixerGroup;
            source.volume = asset.Volume;
            source.pitch = asset.Pitch;
            source.panStereo = asset.StereoPan;
            source.spatialBlend = asset.SpatialBlend;
            source.reverbZoneMix = asset.ReverbZoneMix;
            source.loop = loop;
            source.Play();
        }

        public void Stop()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }

        /// <summary>
        /// Destroys the GameObject, which silences the source, and releases the claim.
        /// </summary>
        internal void Dispose()
        {
            if (audioSource != null)
            {
                Object.Destroy(audioSource.gameObject);
            }

            audioSource = null;
            Asset = null;
            IsClaimed = false;
        }
    }
}
