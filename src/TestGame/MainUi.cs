/*
 * A test panel whose public methods drive game-service calls: login, submitting a random score,
 * showing scores, the leaderboard and achievements, reporting achievements, and scheduling a local
 * notification. Results appear as toasts, in LocalUserText and in ErrorText. Most service
 * callbacks are empty, so only login and the leaderboard view report back.
 */
using DownHillGame;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

namespace TestGame
{
  public class MainUi : WELTENEX.PanelController
  {
    public Text LocalUserText;
    public Text HighscoreText;
    public Text ErrorText;

    public string LeaderboardId = "Default";

    private Leaderboard leaderboard;

    public void GoogleLogin ()
    {
      // The user text is refreshed both before the login and in its callback, so both states are
      // shown.
      UpdateLocalUserText ();
      GameServicesController.Login (LoginCallback);
    }

    private void LoginCallback (bool success)
    {
      NPBinding.UI.ShowToast ("Google login: " + success, eToastMessageLength.SHORT);
      UpdateLocalUserText ();
    }

    public void SendScore ()
    {
      // Random.value lies in [0, 1], so the truncated score is 0 to 999, or 1000 only when the
      // value is exactly 1.
      long score = (long)(Random.value * 1000);
      GameServicesController.SendHighscore (LeaderboardId, score, (success) => { });
    }

    public void ShowScore()
    {
      GameServicesController.ShowHighscore (LeaderboardId, (error) => { });
    }

    public void ShowLeaderboard()
    {
      NPBinding.GameServices.ShowLeaderboardUIWithGlobalID (LeaderboardId, eLeaderboardTimeScope.ALL_TIME, OnShowLeaderboardCompletion);
    }

    private void OnShowLeaderboardCompletion(string error)
    {
      // ErrorText is written only on an error. A successful call leaves the previous message in
      // place.
      if (!string.IsNullOrEmpty(error)) {
        ErrorText.text = "OnShowAchievementsView: " + error;
      }
      NPBinding.UI.ShowToast ("OnShowLeaderboardCompletion", eToastMessageLength.SHORT);
    }

    public void ShowAchivement()
    {
      GameServicesController.ShowAchievements((error) => { });
    }

    public void CompleteAchivement1()
    {
      GameServicesController.CompleteAchievements ("Achievement1", 100, null);
    }

    public void ProcessAchivement2()
    {
      GameServicesController.CompleteAchievements ("Achievement2", 50, null);
    }

    public void CompleteAchivement3()
    {
      GameServicesController.CompleteAchievements ("Achievement3", 100, null);
    }

    public void ProcessAchivement4()
    {
      GameServicesController.CompleteAchievements ("Achievement4", 50, null);
    }

    private void UpdateLocalUserText ()
    {
      string text = "LocalUser is null";
      if (NPBinding.GameServices.LocalUser != null) {
        // The label uses the local user object's string form.
        text = "LocalUser: " + NPBinding.GameServices.LocalUser;
      }
      LocalUserText.text = text;
    }
        
    public void LocalNotification()
    {
      // The TimeSpan is hours, minutes, seconds, so the notification is due 5 seconds later, after
      // the app has quit.
      LocalNotificationController.ScheduleLocalNotification ("Wanna go downhill? test", new System.TimeSpan(0,0,5));
      Application.Quit();
    }
  }
}
