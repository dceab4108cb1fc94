// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: it signs in the device's account named by FB_USER_ID, and with none the login is cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResponse
    {
        bool Cancelled { get; }
        string Error { get; }
        string RawResult { get; }
        string PostId { get; }
    }

    public interface ILoginResult : IResponse { }
    public interface IAppInviteResult : IResponse { }
    public interface IShareResult : IResponse { }

    class Response : ILoginResult, IAppInviteResult, IShareResult
    {
        public bool Cancelled { get; set; }
        public string Error { get; set; }
        public string RawResult { get; set; }
        public string PostId { get; set; }
    }

    public class AccessToken
    {
        public string UserId;
        public static AccessToken CurrentAccessToken;
    }

    public static class FB
    {
        public static string deviceUserId = Environment.GetEnvironmentVariable("FB_USER_ID");
        public static bool IsInitialized, IsLoggedIn;

        /* Dialogs answer cancelled until the player is signed in */
        static Response answer(string raw = null) => new Response { Cancelled = !IsLoggedIn, RawResult = raw };

        public static void Init(Action onInit, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("FB initialized");
            // onInit runs before Init returns and onHideUnity is never called, whereas the SDK
            // calls them later.
            onInit();
        }

        public static void ActivateApp() => Debug.Log("FB app activated");

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            // No dialog is shown: the player is signed in exactly when FB_USER_ID is set, whatever
            // permissions are asked.
            IsLoggedIn = deviceUserId != null;
            AccessToken.CurrentAccessToken = IsLoggedIn ? new AccessToken { UserId = deviceUserId } : null;
            Debug.Log("FB login (" + string.Join(", ", permissions) + "): " + (IsLoggedIn ? deviceUserId : "cancelled"));
            callback(answer());
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, Action<IResponse> callback)
        {
            Debug.Log("FB app request " + title + ": " + message);
            // The recipients, filters, limits and data are ignored here, unlike the SDK.
            callback?.Invoke(answer());
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Action<IShareResult> callback)
        {
            Debug.Log("FB share " + contentTitle + ": " + contentDescription + " " + contentURL);
            callback(answer());
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
            => Debug.Log("FB event " + logEvent + " " + string.Join(", ", parameters));

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, Action<IAppInviteResult> callback)
            {
                Debug.Log("FB app invite " + appLinkUrl);
                callback(answer(appLinkUrl.ToString()));
            }
        }
    }
}
