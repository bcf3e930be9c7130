/*
 * A button whose click, or a released Escape key checked in LateUpdate, hides the linked web page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Utils;

namespace Utils
{
	public class WebViewButton : Button
	{
        [SerializeField] WebViewComponent webview;

        protected override void OnClick()
        {
            base.OnClick();
            webview.HidePage();
        }

        void LateUpdate()
        {
 	        if (Input.GetKeyUp(KeyCode.Escape))
            {
                webview.HidePage();
            }
        }
	}
}
