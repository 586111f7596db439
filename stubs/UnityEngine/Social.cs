// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: the default platform keeps
// what it is told in memory, as Unity's local platform does, and its local user signs in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active = new LocalPlatform();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("[social] signed in");
            callback?.Invoke(true);
        }
    }

    public class LocalPlatform : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            Debug.Log("[social] achievement " + achievementID + " " + progress + "%");
            callback?.Invoke(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Scores.ContainsKey(board)) Scores[board] = new List<long>();
            Scores[board].Add(score);
            Debug.Log("[social] score " + score + " on " + board);
            callback?.Invoke(true);
        }

        public virtual void ShowLeaderboardUI() { Debug.Log("[social] leaderboards: " + Scores.Count); }
    }
}
