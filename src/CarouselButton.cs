/*
 * A button that points a web view at the carousel address when enabled and opens that page when
 * clicked.
 */
using UnityEngine;
using Utils;

public class CarouselButton : Button
{
    [SerializeField]
    private WebViewComponent webviewComp;
    [SerializeField] 
    private string carouselUrl = "http://catalog.example/KidApps/more/common/";

    private void OnEnable()
    {
        webviewComp.url = carouselUrl;
    }

    protected override void OnClick()
    {
        base.OnClick();

        webviewComp.ShowPage();
    }
}
