/*
 * Sound definition stored as an asset: a clip, an optional mixer group, a category from
 * AudioAssetType and playback settings. All are exposed through read-only properties, so code that
 * plays the asset cannot change it.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Audio;

    public class AudioAsset : ScriptableObject
    {
        [SerializeField]
        private AudioClip audioClip;
        [SerializeField]
        private AudioMixerGroup audioMixerGroup;
        [SerializeField]
        private AudioAssetType type;
        /// <summary>
        /// Range attributes limit the inspector sliders: volume 0 to 1, pitch -3 to 3, stereo pan
        /// -1 to 1, spatial blend 0 to 1, reverb zone mix 0 to 1.1.
        /// </summary>
        [SerializeField, Range(0, 1)]
        private float volume = 1;
        [SerializeField, Range(-3, 3)]
        private float pitch = 1;
        [SerializeField, Range(-1, 1)]
        private float stereoPan;
        [SerializeField, Range(0, 1)]
        private float spatialBlend;
        [SerializeField, Range(0, 1.1f)]
        private float reverbZoneMix = 1f;

        public AudioClip AudioClip
        {
            get
            {
                return audioClip;
            }
        }

        public AudioMixerGroup AudioMixerGroup
        {
            get
            {
                return audioMixerGroup;
            }
        }

        public AudioAssetType Type
        {
            get
            {
                return type;
            }
        }

        public float Volume
        {
            get
            {
                return volume;
            }
        }

        public float Pitch
        {
            get
            {
                return pitch;
            }
        }

        public float StereoPan
        {
            get
            {
                return stereoPan;
            }
        }

        public float SpatialBlend
        {
            get
            {
                return spatialBlend;
            }
        }

        public float ReverbZoneMix
        {
            get
            {
                return reverbZoneMix;
            }
        }
    }
}
