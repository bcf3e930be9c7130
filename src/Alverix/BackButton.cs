/*
 * A back button that returns to the main menu through the registered event dispatcher and may then
 * show an interstitial ad chosen from the current gameboard number. Web view open and closed
 * events and a back-button completion event lock and unlock it through one shared flag. The ad
 * helpers, board number and ad name are cached once in Start.
 */
namespace Alverix
{
    using UnityEngine;
    using Utils;

    public class BackButton : MonoBehaviour, ICommunicant
    {
        private IEventDispatcher eventDispatcher;
        private bool isLocked;
        private GetAdsData adsData;
        private AdMobScript admobScript;
        private int gbNumber;
        private string interstitialName;

        private void Start()
        {
            admobScript = Dependencies.Get<AdMobScript>();
            adsData = Dependencies.Get<GetAdsData>();
            gbNumber = GameboardStatus.currentGameboard;
            // The ad name uses the board number as read here, before ShowInterstitial reduces it,
            // so board 23 gives "AD23B".
            interstitialName = "AD" + gbNumber.ToString() + "B";
        }

        private void OnEnable()
        {
            GlobalEvents.AddListener<WebViewEvent>(DisableButton);
            GlobalEvents.AddListener<BackButtonCompletionEvent>(HideBackButton);
        }

        private void OnDisable()
        {
            GlobalEvents.RemoveListener<WebViewEvent>(DisableButton);
            GlobalEvents.RemoveListener<BackButtonCompletionEvent>(HideBackButton);
        }

        private void DisableButton(WebViewEvent evt)
        {
            Debug.Log(evt.Key);
            if (evt.Key == "Open")
            {
                isLocked = true;
            }
            else if (evt.Key == "Closed")
            {
                isLocked = false;
            }
        }

        private void HideBackButton(BackButtonCompletionEvent evt)
        {
            Debug.Log(evt.Key);
            // Only a WebViewEvent with the key "Closed" clears this lock again.
            if (evt.Key == "Disable")
            {
                isLocked = true;
            }
        }

        public void Click()
        {
            if (!isLocked)
            {
                eventDispatcher.Invoke(new GoToMainMenuEvent());
                ShowInterstitial();
            }
        }

        /// <summary>
        /// Must be called before Click, which invokes the dispatcher without a null check.
        /// </summary>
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
        private void ShowInterstitial()
        {
            GameboardStatusManager gsm = Dependencies.Get<GameboardStatusManager>();
            // GameSelectButton.Awake resets lastBoard to 0, and no ad is shown while it is 0.
            if (gsm.lastBoard != 0)
            {
                // Boards above 20 are mapped back by subtracting 20, and the ad slot is the board
                // number plus 16, so board 23 becomes 3 and shows slot 19. The reduced number
                // stays in the field, so later clicks reuse it.
                if (gbNumber > 20)
                {

                    gbNumber = gbNumber - 20;
                }
                if (gbNumber <= 16 && adsData.CheckIfAdExistByString(interstitialName))
                {
                    admobScript.ShowInterstitial(gbNumber + 16);
                }
            }
        }
    }
}
