// Stand-in for VoxelBusters Native Plugins (game services): one local user, leaderboards and achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME
    }

    /// <summary>A leaderboard; the stand-in keeps the scores in GameServices.</summary>
    public class Leaderboard
    {
    }

    /// <summary>The one local user of the stand-in.</summary>
    public class LocalUser
    {
        public bool isAuthenticated { get; private set; }
        internal string NextSignInError;

        /// <summary>
        /// The callback runs before this method returns; the plugin signs in through the platform,
        /// which answers asynchronously.
        /// </summary>
        public void Authenticate(Action<bool, string> callback)
        {
            string error = NextSignInError;
            NextSignInError = null;
            isAuthenticated = error == null;
            Debug.Log(isAuthenticated ? "GameServices: signed in" : "GameServices: sign-in failed: " + error);
            callback?.Invoke(isAuthenticated, error);
        }

        public void SignOut(Action<bool, string> callback)
        {
            isAuthenticated = false;
            Debug.Log("GameServices: signed out");
            callback?.Invoke(true, null);
        }

        public override string ToString()
        {
            return "Local Player (" + (isAuthenticated ? "signed in" : "signed out") + ")";
        }
    }

    /// <summary>Scores and achievement progress, reported while signed in.</summary>
    public class GameServices
    {
        public LocalUser LocalUser { get; } = new LocalUser();
        public Dictionary<string, long> Scores { get; } = new Dictionary<string, long>();
        public Dictionary<string, double> Progress { get; } = new Dictionary<string, double>();

        public void ReportScoreWithGlobalID(string id, long score, Action<bool, string> callback)
        {
            if (!LocalUser.isAuthenticated)
            {
                callback?.Invoke(false, "The local user is not signed in.");
                return;
            }
            if (!Scores.TryGetValue(id, out long best) || score > best)
            {
                Scores[id] = score;
            }
            Debug.Log("GameServices: score " + score + " reported to " + id);
            callback?.Invoke(true, null);
        }

        public void ReportProgressWithGlobalID(string id, double percent, Action<bool, string> callback)
        {
            if (!LocalUser.isAuthenticated)
            {
                callback?.Invoke(false, "The local user is not signed in.");
                return;
            }
            Progress[id] = percent;
            Debug.Log("GameServices: achievement " + id + " at " + percent + "%");
            callback?.Invoke(true, null);
        }

        /// <summary>
        /// No leaderboard screen opens here, only a log line, whereas the plugin shows the
        /// platform's own leaderboard view.
        /// </summary>
        public void ShowLeaderboardUIWithGlobalID(string id, eLeaderboardTimeScope timeScope, Action<string> callback)
        {
            if (!LocalUser.isAuthenticated)
            {
                callback?.Invoke("The local user is not signed in.");
                return;
            }
            string score = Scores.TryGetValue(id, out long best) ? best.ToString() : "no score";
            Debug.Log("GameServices: leaderboard " + id + " (" + timeScope + "): " + score);
            callback?.Invoke(null);
        }

        public void ShowAchievementsUI(Action<string> callback)
        {
            string text = "";
            foreach (KeyValuePair<string, double> entry in Progress)
            {
                text += " " + entry.Key + "=" + entry.Value + "%";
            }
            Debug.Log("GameServices: achievements:" + (text == "" ? " none" : text));
            callback?.Invoke(null);
        }
    }
}
