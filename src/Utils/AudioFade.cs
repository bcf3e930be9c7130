/*
 * Ramps the mixer's exposed MusicGroup and SFXGroup parameters from the current MusicGroup value
 * to a target, then raises onFadeCompleteEvent once. StartFade records the start value and time.
 * Update recomputes the value each frame until it equals the target.
 */
namespace Utils
{
    using UnityEngine;
    using UnityEngine.Audio;
    
    public class AudioFade : MonoBehaviour
    {
        public delegate void OnFadeComplete();
        public event OnFadeComplete onFadeCompleteEvent = () => { };

        private const string MIXER_PATH = "AudioMixer";

        private AudioMixer audioMixer;
        private float startTime;		
		private float srcVolume;
        private float destVolume;
        private float currentVolume;
        private float speed;
		private bool sendEvent;

		private void Start(){
			Debug.Log ("[AudioFade] PlayerPrefs.GetInt(\"MusicVolume\") = " + PlayerPrefs.GetInt ("MusicVolume"));
		}

        public void StartFade(float destVol, float speed, bool sendEvent)
        {
            if (audioMixer == null)
            {
                // Loaded from a Resources folder on the first fade only.
                audioMixer = Resources.Load<AudioMixer>(MIXER_PATH);
            }

			// A fade starts only when the stored MusicVolume integer is 0, which is also what
			// GetInt returns for a missing key; in any other case the call does nothing.
			if (PlayerPrefs.GetInt ("MusicVolume") == 0) {
				audioMixer.GetFloat ("MusicGroup", out srcVolume);
				destVolume = destVol;
				this.speed = speed;
				startTime = Time.time;
				currentVolume = srcVolume;
				this.sendEvent = sendEvent;
			}
        }

        protected void Update()
        {
            // Before any fade both values are 0, so Update does nothing.
            if (currentVolume != destVolume)
            {
                // Progress grows with speed: at speed 0.5, one second after StartFade gives 0.5.
                float progress = (Time.time - startTime) * speed;
                currentVolume = Easing.Linear(srcVolume, destVolume, progress);
                audioMixer.SetFloat("MusicGroup", currentVolume);
                audioMixer.SetFloat("SFXGroup", currentVolume);
            }
            else if (sendEvent)
            {
                sendEvent = false;
                if (onFadeCompleteEvent != null)
                {
                    onFadeCompleteEvent();
                }
                // Clearing the listeners makes each subscription fire for one fade only.
                onFadeCompleteEvent = null;
            }
        }
    }
}
