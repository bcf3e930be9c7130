/*
 * Deactivates the listed objects whenever this component is enabled. Pressing Escape, or calling
 * HideWebview, hides the web page and reactivates the same objects, which returns the view to the
 * menu.
 */
using UnityEngine;
using Utils;

public class MainMenuWebviewButton : MonoBehaviour
{
    [SerializeField] private WebViewComponent webview;
    [SerializeField] private GameObject[] objectsToDissable;

    void OnEnable()
    {
        // Throws if the array holds a null entry.
        for (int i = 0; i < objectsToDissable.Length; ++i)
        {
            objectsToDissable[i].SetActive(false);
        }
    }

    public void HideWebview()
    {
        BackToMenuView();
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackToMenuView();
        }
    }

    private void BackToMenuView()
    {
        webview.HidePage();

        for (int i = 0; i < objectsToDissable.Length; ++i)
        {
            objectsToDissable[i].SetActive(true);
        }
    }

}
