/*
 * An exit button that loads an interstitial ad once the ad data is ready and shows it when
 * pressed, before it sends the go-to-main-menu event through the registered dispatcher. The ad
 * name and slot number come from the inspector. While a web view is open, the button image is
 * transparent and clicks are ignored. Closing the web view restores both.
 */
namespace Alverix
{
    using UnityEngine;
    using System.Collections;
    using Utils;
    using UnityEngine.UI;

    public class ExitButtonInterstitial : Utils.Button, ICommunicant
    {
        private IEventDispatcher eventDispatcher;
        [SerializeField]
        private string interstitialAfterName;

        [SerializeField]
        private int interstitialNumber;

        [SerializeField]
        private Image myImage;

        private bool isLocked;

        private GetAdsData adsData;
        private AdMobScript admobScript;

        protected override void Awake()
        {
            base.Awake();
        }

        private void OnEnable()
        {
            GlobalEvents.AddListener<WebViewEvent>(DisableButton);

            wiggleRoom = 20;
        }
        private void OnDisable()
        {
            GlobalEvents.RemoveListener<WebViewEvent>(DisableButton);
        }

        private void DisableButton(WebViewEvent evt)
        {
            Debug.Log(evt.Key);
            if (evt.Key == "Open")
            {
                Color tmp = myImage.color;
                // Alpha 0 hides the button without deactivating it, so OnDisable does not run and
                // the listener stays registered for the "Closed" event.
                tmp.a = 0;
                myImage.color = tmp;
                isLocked = true;
            }
            else if (evt.Key == "Closed")
            {
                Color tmp = myImage.color;
                tmp.a = 1;
                myImage.color = tmp;
                isLocked = false;
            }
        }

        /// <summary>
        /// Runs as a coroutine that polls once per frame until the ad data reports it is loaded.
        /// Only then does it check the named ad and create the interstitial in slot
        /// interstitialNumber with that ad's code.
        /// </summary>
        private IEnumerator Start()
        {
            adsData = Dependencies.Get<GetAdsData>();
            admobScript = Dependencies.Get<AdMobScript>();
            while(!adsData.HasAdsData)
            {
                yield return new WaitForEndOfFrame();
            }
            if(adsData.CheckIfAdExistByString(interstitialAfterName) == true)
            {
                admobScript.InterstitialCreator(interstitialNumber,adsData.GetAdCodeByString(interstitialAfterName));
                
            }
        }

        protected override void OnClick()
        {
            if (!isLocked)
            {
                // This is the same name check as in Start, so a slot is only shown if Start could
                // have created it.
                if (adsData.CheckIfAdExistByString(interstitialAfterName) == true)
                {
                    admobScript.ShowInterstitial(interstitialNumber);
                }
                // The menu event is sent whether or not an ad is shown.
                eventDispatcher.Invoke(new GoToMainMenuEvent());
            }

        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }

        public void Dispose()
        {
            Unload();
        }

        public void Unload()
        {
            if (gameObject != null)
            {
                Destroy(gameObject);
            }

        }
    }
}
