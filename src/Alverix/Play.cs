/*
 * Plays the splash movie once per app run, then hands off to the main menu, first showing a
 * boot-up interstitial when that ad is configured. Start reads the static isPlayed flag. On the
 * first run it starts PlayHandheldMovie, which mutes both mixer groups, plays the movie and chains
 * GoToMainMenu; on later runs it just disables the object. GoToMainMenu waits for the interstitial
 * if needed, restores the mixer volumes and finally disables this object. adsData and admobScript
 * are fetched from Dependencies in Start, so both must be registered before this component starts.
 */
using UnityEngine;
using System.Collections;
using Utils;
using UnityEngine.Audio;

namespace Alverix
{
    public class Play : MonoBehaviour, IInitializer
    {
        [SerializeField]
        private string path;
        /// <summary>
        /// Static, so it outlives scene reloads within one run. It is set only after the menu
        /// coroutine has been started, so every instance that starts later skips the movie.
        /// </summary>
        private static bool isPlayed = false;
        private GetAdsData adsData;
        private AdMobScript admobScript;
        [SerializeField]
        private AudioMixer audioMixer;

        /// <summary>
        /// The object switches itself off once the splash is over, also when it is skipped.
        /// </summary>
        public bool Done { get { return !gameObject.activeSelf; } }

        void Start()
        {
            adsData = Dependencies.Get<GetAdsData>();
            admobScript = Dependencies.Get<AdMobScript>();
            
            // Play the splashscreen movie the first time it is ran
            if (!isPlayed)
            {
                StartCoroutine(PlayHandheldMovie());
            }
            // Not the first time it is ran, automatically shut it off
            else
            {
                gameObject.SetActive(false);
            }
        }

        IEnumerator PlayHandheldMovie()
        {
            // Mute the audio groups to stop possible loud sounds when startup is on and the movie is playing
            // We will then reset the sounds in the next coroutine
            audioMixer.SetFloat("MusicGroup", -80);
            audioMixer.SetFloat("SFXGroup", -80);

            Handheld.PlayFullScreenMovie(path, Color.white, FullScreenMovieControlMode.Hidden);
            // Waits one frame after the movie call before moving on to the menu hand-off.
            yield return new WaitForEndOfFrame();

            StartCoroutine(GoToMainMenu());
            isPlayed = true;
        }

        IEnumerator GoToMainMenu()
        {
            Debug.Log("[Play] Starting the coroutine that will bring me to the main menu.");

            // If the bootup ad is on, start there
            if (adsData.CheckIfAdExistByString("ADBootUp") && adsData.CheckBootUpAd("ADBootUp"))
            {
                // Make sure we wait until the interstitial has loaded
                while (!admobScript.getInterstitialList[32].IsLoaded())
                {
                    Debug.Log("[Play] position 32 in GetInterstitialList has not loaded yet.");
                    // Polls once per frame with no timeout, so the coroutine stays here until the
                    // interstitial at position 32 reports that it has loaded.
                    yield return new WaitForEndOfFrame();
                }

                // I am still worried of some events putting off this spot in the list
                if (adsData.CheckIfAdExistByString("ADBootUp"))
                {
                    // Show it and let Admob's functions trigger the normal script after the ad has been viewed
                    // The latter part is how the interstitials in other parts of the game work as well
                    admobScript.ShowInterstitial(33);
                    Debug.Log("[Play] I am supposed to show: " + admobScript.getInterstitialList[32]);
                }

                else
                {
                    Debug.LogWarning("[Play] Bootup Interstitial does not exist.");
                    // Waits only one frame, then carries on below to restore audio and disable the
                    // object.
                    yield return null;
                }
            }

            Debug.Log("[Play] Went through the interstitial bootup region, continuing like normal.");

            // Undoes the mute from PlayHandheldMovie on every path through this coroutine, whether
            // or not an ad was shown.
            audioMixer.SetFloat("MusicGroup", 0);
            audioMixer.SetFloat("SFXGroup", 0);

            // I need this because the program will break itself if I leave the object there too long
            // This will ensure that it's not messing with other parts of the app
            if (adsData.CheckBootUpAd("ADBootUp"))
            {
                gameObject.SetActive(false);
                Debug.Log("[Play] Dissabling splash screen object.");
            }
            else
            {
                // Without the boot-up ad, the object stays active 1.2 seconds longer before it is
                // disabled.
                yield return new WaitForSeconds(1.2f);
                gameObject.SetActive(false);
                Debug.Log("[Play] Dissabling splash screen object.");
            }
        }
    }
}
