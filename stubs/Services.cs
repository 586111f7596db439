// Stand-ins for services that are not rebuilt: the ad network (garlavio.ad AdsMaster), Google
// Play Games sign-in (GooglePlayGames), Facebook (Facebook.Unity) and Google Analytics, whose
// server can't be had (SA.Analytics.Google). Each keeps what it is told and logs it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace garlavio.ad
{
    public enum ShowAdResult { Failed, Skipped, Finished }

    public static class AdsMaster
    {
        static bool bannerShown;

        public static void ShowBanner()
        {
            if (!bannerShown) Debug.Log("[ads] banner shown");
            bannerShown = true;
        }

        public static void HideBanner()
        {
            bannerShown = false;
            Debug.Log("[ads] banner hidden");
        }

        public static bool IsActivedBannerUnit() { return bannerShown; }

        public static void ShowInterstitial(Action<ShowAdResult> onFinished, string placementId = null)
        {
            Debug.Log("[ads] interstitial shown");
            onFinished?.Invoke(ShowAdResult.Finished);
        }

        public static bool HasReward() { return true; }

        public static void ShowReward(Action<bool> onFinished)
        {
            Debug.Log("[ads] reward ad watched");
            onFinished?.Invoke(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : LocalPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>
        /// The configuration is discarded in this stub; the real Play Games platform keeps it for
        /// sign-in.
        /// </summary>
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Instead of opening the Play Games leaderboard screen, this stub only logs the scores
        /// kept for that id, highest first.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            List<long> scores;
            Scores.TryGetValue(leaderboardId, out scores);
            Debug.Log("[social] leaderboard " + leaderboardId + ": " + (scores == null ? "no scores" : string.Join(", ", scores.OrderByDescending(s => s))));
        }
    }
}

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static List<string> LoggedEvents = new List<string>();

        /// <summary>
        /// Unlike the Facebook SDK, where Init completes later, this stub marks itself initialized
        /// and calls onInitComplete before returning; onHideUnity and authResponse are ignored.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Debug.Log("[facebook] init");
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Only the event name is recorded; valueToSum and parameters are dropped, though the
        /// Facebook SDK would send them with the event.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            LoggedEvents.Add(logEvent);
            Debug.Log("[facebook] " + logEvent);
        }
    }
}

namespace SA.Analytics.Google
{
    public enum HitType { SCREEN_VIEW, EVENT, EXCEPTION }

    public static class Manager
    {
        public static Client Client = new Client();
    }

    // Builds each hit as Measurement Protocol parameters; Send records the finished hit.
    public class Client
    {
        List<KeyValuePair<string, string>> hit = new List<KeyValuePair<string, string>>();
        public List<string> SentHits = new List<string>();

        void Set(string key, object value)
        {
            if (value != null) hit.Add(new KeyValuePair<string, string>(key, value.ToString()));
        }

        public void CreateHit(HitType type)
        {
            hit = new List<KeyValuePair<string, string>>();
            Set("v", 1);
            Set("t", type.ToString().Replace("_", "").ToLowerInvariant());
        }

        public void SetScreenName(string name) { Set("cd", name); }
        public void SetEventCategory(string category) { Set("ec", category); }
        public void SetEventAction(string action) { Set("ea", action); }
        public void SetEventLabel(string label) { Set("el", label); }
        public void SetEventValue(int value) { Set("ev", value); }
        public void SetCustomMetric(int index, int value) { Set("cm" + index, value); }
        public void SetCustomDimension(int index, string value) { Set("cd" + index, value); }
        public void SetProductAction(string action) { Set("pa", action); }
        public void SetProductSKU(int index, string sku) { Set("pr" + index + "id", sku); }
        public void SetSetProductName(int index, string name) { Set("pr" + index + "nm", name); }
        public void SetProductCategory(int index, string category) { Set("pr" + index + "ca", category); }
        public void SetNonInteractionFlag() { Set("ni", 1); }
        public void SetExceptionDescription(string description) { Set("exd", description); }
        public void SetDocumentTitle(string title) { Set("dt", title); }
        public void SetIsFatalException(bool fatal) { Set("exf", fatal ? 1 : 0); }

        public void Send()
        {
            string sent = string.Join("&", hit.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
            SentHits.Add(sent);
            Debug.Log("[analytics] " + (sent.Length > 200 ? sent.Substring(0, 200) + "..." : sent));
        }
    }
}
