/*
 * Static wrapper over the native plugin's game services: it tracks login state in isLoggedIn and
 * makes leaderboard and achievement calls. Each public operation other than Login and Logout first
 * checks isLoggedIn; when logged out it starts a login and reruns itself only on success, so a
 * failed login drops the request. Failures are shown to the user as two toasts.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class GameServicesController
{
    /// <summary>
    /// Set only inside the authentication and sign-out callbacks, so it stays false until the
    /// native login answers.
    /// </summary>
    public static bool isLoggedIn { get; private set; }

    private static Dictionary<string, Leaderboard> Leaderboards;

    public static void Login(System.Action<bool> callback)
    {
        Debug.Log("Login");
        // An existing login returns here without invoking callback.
        if (isLoggedIn)
        {
            return;
        }

        NPBinding.GameServices.LocalUser.Authenticate((bool success, string error) =>
        {
            // Login calls made while authentication is still pending each start another
            // Authenticate, since isLoggedIn is still false.
            isLoggedIn = success;

            if (!success)
            {
                NPBinding.UI.ShowToast("Google login failed", eToastMessageLength.SHORT);
                NPBinding.UI.ShowToast("Error: " + error, eToastMessageLength.LONG);
            }

            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public static void Logout()
    {
        if (!isLoggedIn)
        {
            return;
        }

        NPBinding.GameServices.LocalUser.SignOut(delegate (bool success, string error)
        {
            // A failed sign-out leaves the user counted as logged in.
            isLoggedIn = !success;
        });
    }

    public static void SendHighscore(string id, long score, System.Action<bool> callback = null)
    {
        // When logged out, this starts a login whose success sends the score, and returns.
        if (!isLoggedIn)
        {
            Login((bool success) => {
                if (success)
                {
                    // Rerunning after login sends with the same id, score and callback; if login
                    // fails the callback is never invoked.
                    SendHighscore(id, score, callback);
                }
            });
            return;
        }


        NPBinding.GameServices.ReportScoreWithGlobalID(id, score, (bool success, string error) =>
        {
            if (!success)
            {
                NPBinding.UI.ShowToast("Report score failed!", eToastMessageLength.SHORT);
                NPBinding.UI.ShowToast("Error: " + error, eToastMessageLength.LONG);
            }

            if (callback != null)
            {
                callback(success);
            }
        });
    }

    /// <summary>
    /// When logged out, the leaderboard opens only after a successful login; a null callback throws
    /// once the leaderboard UI returns.
    /// </summary>
    public static void ShowHighscore(string id, System.Action<string> callback)
    {
        if (!isLoggedIn)
        {
            Login((bool success) => {
                if (success)
                {
                    ShowHighscore(id, callback);
                }
            });
            return;
        }

        // Leaderboard scope is fixed to all-time.
        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(id, eLeaderboardTimeScope.ALL_TIME, (string error) => { callback(error); });
    }

    public static void ShowAchievements(System.Action<string> callback)
    {
        if (!isLoggedIn)
        {
            Login((bool success) => {
                if (success)
                {
                    ShowAchievements(callback);
                }
            });
            return;
        }

        NPBinding.GameServices.ShowAchievementsUI(error => { callback(error); });
    }

    public static void CompleteAchievements(string id, double percent = 100, System.Action<bool> callback = null)
    {
        if (!isLoggedIn)
        {
            Login((bool success) => {
                if (success)
                {
                    CompleteAchievements(id, percent, callback);
                }
            });
            return;
        }

        // percent defaults to 100, reporting the achievement as complete.
        NPBinding.GameServices.ReportProgressWithGlobalID(id, percent, (bool success, string error) =>
        {
            if (!success)
            {
                NPBinding.UI.ShowToast("Complete achievement failed!", eToastMessageLength.SHORT);
                NPBinding.UI.ShowToast("Error: " + error, eToastMessageLength.LONG);
            }

            if (callback != null)
            {
                callback(success);
            }
        });
    }
}
