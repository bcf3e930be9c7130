/*
 * Opens the mail app with either a share message or a feedback message.
 */
using UnityEngine;

public class GoToMail : MonoBehaviour {
    [SerializeField]
    private bool isReferal = false;

    public void GoToTheMail()
    {
        string toSend = string.Empty;
        string subject = GlobalAppInfoData.GameName;
        string body = "Check out this app!" + System.Environment.NewLine + "Link: " + GlobalAppInfoData.OneLink;

        // Feedback mails go to the company address, with a "Feedback:" subject prefix and the
        // device model and OS in the body. Referral mails have no recipient and carry the app
        // link.
        if (!isReferal)
        {
            toSend = GlobalAppInfoData.CompanyEmail;
            subject = "Feedback:" + subject;
            body = "Feedback: " + System.Environment.NewLine + "Specs: " + SystemInfo.deviceModel + " " + SystemInfo.operatingSystem;
        }

        Application.OpenURL("mailto:" + toSend + "?subject=" + Escape(subject) + "&body=" + Escape(body));
    }
    private string Escape(string url)
    {
        // EscapeURL turns spaces into "+", which mailto URIs do not read as spaces, so each one is
        // rewritten as "%20".
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
