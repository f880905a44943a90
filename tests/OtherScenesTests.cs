/*
 * Covers the remaining scenes: the test game's sign-in, scores, achievements and notification, the
 * benchmark's text labels and the depth map images. The first group plays each scene in a host
 * process and matches its log. The second runs in-process in the "Engine" collection, calling
 * GameServicesController directly and reading the generated texture's pixels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using jalteren.DepthMap;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

namespace Tests
{
    public class OtherScenesTests
    {
        [Fact]
        public void T1_Login_logout_and_local_user_text()
        {
            string output = HostRun.Play("testgame", "frames 1;click Login;click GoogleLogin;screen;click Logout");
            Assert.Contains("GameServices: signed in", output);
            Assert.Contains("text LocalUserText: LocalUser: Local Player (signed in)", output);
            Assert.Contains("GameServices: signed out", output);
        }

        [Fact]
        public void T2_Score_highscore_and_leaderboard_error()
        {
            string output = HostRun.Play("testgame", "frames 1;click ShowLeaderboard;screen;click SendScore;click ShowScore");
            Assert.Contains("text ErrorText: OnShowAchievementsView: The local user is not signed in.", output);
            // The reported score is captured from its log line and must reappear in the
            // leaderboard listing.
            string score = Regex.Match(output, @"score (\d+) reported to Default").Groups[1].Value;
            Assert.Contains("leaderboard Default (ALL_TIME): " + score, output);
        }

        [Fact]
        public void T3_Achievements_completed_and_progressed()
        {
            string output = HostRun.Play("testgame", "frames 1;click CompleteAchivement1;click ProcessAchivement2;"
                + "click CompleteAchivement3;click ProcessAchivement4;click ShowAchivement");
            Assert.Contains("achievements: Achievement1=100% Achievement2=50% Achievement3=100% Achievement4=50%", output);
        }

        [Fact]
        public void T4_Notification_in_five_seconds_then_quit()
        {
            // The clock is read before and after the run, so the scheduled time must fall between
            // before + 4 s and after + 5 s.
            DateTime before = DateTime.Now;
            string output = HostRun.Play("testgame", "frames 1;click LocalNotification;screen");
            DateTime after = DateTime.Now;
            string at = Regex.Match(output, "Notification scheduled: \"Wanna go downhill\\? test\" at (.+)").Groups[1].Value;
            DateTime fire = DateTime.Parse(at.Trim(), CultureInfo.InvariantCulture);
            Assert.InRange(fire, before.AddSeconds(4), after.AddSeconds(5));
            Assert.Contains("Application.Quit", output);
            // No "> screen" echo appears, so the quit ends the run before the screen command is
            // read.
            Assert.DoesNotContain("> screen", output);
        }

        [Fact]
        public void B1_Benchmark_spawns_TextMeshPro_and_TextMesh_labels()
        {
            string output = HostRun.Play("benchmark", "frames 1;screen");
            Assert.Equal(12, Regex.Matches(output, "textmeshpro .*: @").Count);
            Assert.Equal(12, Regex.Matches(output, "textmesh .*: @").Count);
        }

        [Fact]
        public void H1_Depth_maps_are_shown()
        {
            string output = HostRun.Play("depthmap", "frames 2;screen");
            Assert.Contains("rawimage GeneratedImage: 64x64", output);
            Assert.Contains("rawimage RenderedImage: 256x256", output);
        }
    }

    [Collection("Engine")]
    public class OtherRulesTests
    {
        [Fact]
        public void Failed_login_stays_logged_out_and_calls_while_logged_out_run_once_after_the_login()
        {
            // The signed-in state and the score list are static, so the test starts logged out
            // with no scores.
            EngineLoop.Reset();
            GameServicesController.Logout();
            NPBinding.GameServices.Scores.Clear();
            var results = new List<bool>();
            // FailNextSignIn makes only the next sign-in fail. The first Login and the
            // SendHighscore that follows both hit a failure, so nothing is stored. results
            // collects every callback's outcome, and exactly a false then a true are expected.
            NPBinding.FailNextSignIn("no network");
            GameServicesController.Login(results.Add);
            NPBinding.FailNextSignIn("no network");
            GameServicesController.SendHighscore("Default", 7, results.Add);
            Assert.False(GameServicesController.isLoggedIn);
            Assert.Empty(NPBinding.GameServices.Scores);
            GameServicesController.SendHighscore("Default", 7, results.Add);
            GameServicesController.Login(results.Add);
            Assert.Equal(new[] { false, true }, results);
            var shown = new List<string>();
            foreach (Action call in new Action[] {
                () => GameServicesController.ShowHighscore("Default", shown.Add),
                () => GameServicesController.ShowAchievements(shown.Add),
                () => GameServicesController.CompleteAchievements("A", 50, ok => shown.Add("A" + ok)) })
            {
                // Each call is made straight after a logout; the two show calls hand back null,
                // while completing the achievement reports true.
                GameServicesController.Logout();
                call();
            }
            Assert.Equal(new string[] { null, null, "ATrue" }, shown);
            // This logs out again so the static signed-in state does not reach later Engine tests.
            GameServicesController.Logout();
        }

        [Fact]
        public void Depth_map_pixels_follow_the_heights_under_them()
        {
            EngineLoop.Reset();
            DepthMapScene.Build().SetActive(true);
            EngineLoop.RunFrame(1f / 60);
            RawImage image = Find("GeneratedImage").GetComponent<RawImage>();
            var map = (Texture2D)image.texture;
            // At z = 0 the grey rises from 0.2 to 0.5 to 0.8 across x = -3, 0, 3, and (3, 3) reads
            // 0. After Box8 moves to (3, 4, 3), those two readings swap.
            Assert.Equal(0.2f, Grey(map, -3, 0), 3);
            Assert.Equal(0.5f, Grey(map, 0, 0), 3);
            Assert.Equal(0.8f, Grey(map, 3, 0), 3);
            Assert.Equal(0f, Grey(map, 3, 3), 3);
            Find("Box8").transform.position = new Vector3(3, 4, 3);
            EngineLoop.RunFrame(1f / 60);
            Assert.Equal(0f, Grey(map, 3, 0), 3);
            Assert.Equal(0.8f, Grey(map, 3, 3), 3);
            // Changing Resolution rebuilds the texture at 16 pixels a side on the next frame.
            Find("HeightMapGenerator").GetComponent<HeightMapGenerator>().Resolution = 16;
            EngineLoop.RunFrame(1f / 60);
            Assert.Equal(16, image.texture.width);
        }

        static GameObject Find(string name)
        {
            return EngineLoop.SceneObjects.First(go => go.name == name);
        }

        // The generator's default area: 10 units square around the origin, 64 pixels a side.
        static float Grey(Texture2D map, float x, float z)
        {
            // For example, x = -3 gives (2 × 6.4) = 12.8, which is pixel 12, and x = 3 gives 51.2,
            // which is pixel 51.
            return map.GetPixel((int)((x + 5) * 6.4f), (int)((z + 5) * 6.4f)).r;
        }
    }
}
