/*
 * Wraps a WebViewObject: Start initialises it, loads URL and leaves a top margin of one twentieth
 * of the screen height. ShowPage and HidePage toggle both the top bar and the page, and each
 * raises a WebViewEvent keyed "Open" or "Closed".
 */
using UnityEngine;

namespace Utils
{
    public class WebViewComponent : MonoBehaviour
    {

        [SerializeField] private WebViewObject webViewObject;
        [SerializeField] private string  URL;
        [SerializeField] private Transform topBar;

        private string openEvent = "Open";
        private string closeEvent = "Closed";

        public string url
        {
            // Setting a new address loads it at once, not only at the next Init.
            set
            {
                URL = value;
                LoadUrl();
            }
        }

        void Reset()
        {
            webViewObject = GetComponent<WebViewObject>();
        }

        void Start()
        {
            Init();
        }

        private void Init()
        {
            webViewObject.Init(null, false);

            Debug.Log("Loading URL");
            LoadUrl();

            Debug.Log("Setting position and scale");
            // Integer division sets the margin: a 1920-pixel-high screen gives 96, and 1930 also
            // gives 96 because the remainder is dropped.
            webViewObject.SetMargins(0, Screen.height/ 20, 0, 0);
        }
        
        private void LoadUrl()
        {
            webViewObject.LoadURL(URL);
        }

        public void ShowPage()
        {
            topBar.gameObject.SetActive(true);
            Debug.Log("Setting Visibility to true");
            webViewObject.SetVisibility(true);
            Debug.Log("URL invisibility: " + webViewObject.GetVisibility());
            GlobalEvents.Invoke<WebViewEvent>(new WebViewEvent(openEvent));
        }

        public void HidePage()
        {
            topBar.gameObject.SetActive(false);
            Debug.Log("Setting Visibility to false");
            webViewObject.SetVisibility(false);
            Debug.Log("URL invisibility: " + webViewObject.GetVisibility());
            GlobalEvents.Invoke<WebViewEvent>(new WebViewEvent(closeEvent));
        }
    }

    /// <summary>
    /// Event carrying the key "Open" or "Closed" from WebViewComponent; the key can only be set
    /// through the constructor.
    /// </summary>
    public class WebViewEvent : IEvent
    {
        public WebViewEvent(string key)
        {
            Key = key;
        }
        
        public string Key { get; private set; }
    }
}
