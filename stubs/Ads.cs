// Stand-ins for the ad services Unity Ads (UnityEngine.Advertisements), AdMob (GoogleMobileAds.Api) and Audience Network: each prints what it shows.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        public static ShowResult result = ShowResult.Finished;   // how the player ends a video; a test may set another

        public static void Initialize(string gameId, bool testMode)
        {
            // ready is set at once from whether gameId is empty, whereas Unity Ads initializes in
            // the background.
            ready = !string.IsNullOrEmpty(gameId);
            Debug.Log("Unity Ads " + (ready ? "ready: " + gameId : "has no game id"));
        }

        public static bool IsReady() => ready;
        public static void Show() => Debug.Log("Unity Ads video shown");

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads " + placementId + " shown: " + result);
            // The callback runs before Show returns, whereas the real SDK calls it after the video
            // closes.
            options.resultCallback(result);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class RewardBasedVideoAd { }

    public class InterstitialAd
    {
        string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // The ad counts as loaded at once when the id is not empty, whereas AdMob loads over
            // the network and may finish later.
            loaded = !string.IsNullOrEmpty(adUnitId);
            Debug.Log("AdMob interstitial " + (loaded ? "loaded: " + adUnitId : "failed to load"));
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            Debug.Log("AdMob interstitial shown: " + adUnitId);
            loaded = false;
        }
    }
}

namespace AudienceNetwork
{
    public delegate void AdEvent();
    public delegate void AdError(string error);

    public class AdView : UnityEngine.Object
    {
        public void Dispose() => Debug.Log("Audience Network banner disposed");
    }

    public class InterstitialAd
    {
        string placementId;
        public AdEvent InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
        public AdError InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            if (string.IsNullOrEmpty(placementId)) InterstitialAdDidFailWithError("no placement id");
            else InterstitialAdDidLoad();
        }

        public void Show()
        {
            Debug.Log("Audience Network interstitial shown: " + placementId);
            InterstitialAdWillLogImpression();
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData = null)
            => Debug.Log("Analytics " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData)));
    }
}
