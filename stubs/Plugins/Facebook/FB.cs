// Stand-in for the Facebook SDK's link sharing (not the SDK itself): nothing is posted; ShareLink
// logs what would be shared and calls back with a finished share that has no post id.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public static class FB
    {
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("[FB] Share link " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\" image " + photoURL);
            if (callback != null)
            {
                callback(new ShareResult());
            }
        }

        private class ShareResult : IShareResult
        {
            public bool Cancelled { get { return false; } }
            public string Error { get { return null; } }
            public string PostId { get { return null; } }
        }
    }
}
