/*
 * Handles the Escape key, which on Android is also the system back button. In the main menu it
 * quits the application, and on any other screen it sends the go-to-main-menu event through the
 * registered dispatcher. Web view open and closed events set a lock that makes the key ignored
 * while a web view is shown.
 */
namespace Alverix
{
    using UnityEngine;
    using Utils;

    public class ExitGame : MonoBehaviour, ICommunicant
    {
        private IEventDispatcher eventDispatcher;
        [SerializeField]
        private bool inMainMenu;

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
            interstitialName = "AD" + gbNumber.ToString() + "B";
        }

        private void OnEnable()
        {
            GlobalEvents.AddListener<WebViewEvent>(LockExit);

        }

        private void OnDisable()
        {
            GlobalEvents.RemoveListener<WebViewEvent>(LockExit);
        }

        private void LockExit(WebViewEvent evt)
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

        private void Update()
        {
            // GetKeyUp is true only in the frame the key is released, so one press triggers one
            // action.
            if (Input.GetKeyUp(KeyCode.Escape) && !isLocked)
            {
                if (inMainMenu)
                {
                    Debug.Log("Quit Game");
                    // Application.Quit has no effect in the editor, so only the log shows there.
                    Application.Quit();
                }
                else
                {
                    Debug.Log("Exit Gameboard");
                    eventDispatcher.Invoke(new GoToMainMenuEvent());

                }
            }
        }

        public void RegisterEventDispatcher(IEventDispatcher eventDispatcher)
        {
            this.eventDispatcher = eventDispatcher;
        }
        private void ShowInterstitial()
        {
            GameboardStatusManager gsm = Dependencies.Get<GameboardStatusManager>();
            if (gsm.lastBoard != 0)
            {

                // Uses the same mapping as BackButton: board 23 becomes 3 and shows slot 19. The
                // ad name was built in Start from the unreduced number.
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
