/*
 * Builds the game-services test screen in code and returns its root. Each button is wired directly
 * to a public method of MainUi or GameServiceHelper, so a click runs that method with no logic in
 * between.
 */
using TestGame;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The game-services test screen: the MainUi panel with its texts and a button per public
    /// method, and a GameServiceHelper with Login and Logout buttons.
    /// </summary>
    public static class TestGameScene
    {
        public static GameObject Build()
        {
            GameObject root = SceneKit.Root();
            // The three texts are attached before any buttons are created.
            MainUi ui = SceneKit.Ui("MainUi", root).AddComponent<MainUi>();
            ui.LocalUserText = SceneKit.Text("LocalUserText", ui.gameObject);
            ui.HighscoreText = SceneKit.Text("HighscoreText", ui.gameObject);
            ui.ErrorText = SceneKit.Text("ErrorText", ui.gameObject);
            SceneKit.Button("GoogleLogin", ui.gameObject, ui.GoogleLogin);
            SceneKit.Button("SendScore", ui.gameObject, ui.SendScore);
            SceneKit.Button("ShowScore", ui.gameObject, ui.ShowScore);
            SceneKit.Button("ShowLeaderboard", ui.gameObject, ui.ShowLeaderboard);
            SceneKit.Button("ShowAchivement", ui.gameObject, ui.ShowAchivement);
            SceneKit.Button("CompleteAchivement1", ui.gameObject, ui.CompleteAchivement1);
            SceneKit.Button("ProcessAchivement2", ui.gameObject, ui.ProcessAchivement2);
            SceneKit.Button("CompleteAchivement3", ui.gameObject, ui.CompleteAchivement3);
            SceneKit.Button("ProcessAchivement4", ui.gameObject, ui.ProcessAchivement4);
            SceneKit.Button("LocalNotification", ui.gameObject, ui.LocalNotification);
            // The helper's Login and Logout buttons are parented to the root, not to the MainUi
            // panel.
            GameServiceHelper helper = SceneKit.Add<GameServiceHelper>("GameServiceHelper", root);
            SceneKit.Button("Login", root, helper.Login);
            SceneKit.Button("Logout", root, helper.Logout);
            return root;
        }
    }
}
