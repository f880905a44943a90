using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DownHillGame;
using Host;
using UnityEngine;
using WELTENEX;
using Xunit;
using Game = DownHillGame.DownHillGame;

namespace Tests
{
    /// <summary>The DownHill jobs, played through host/ in the downhill scene.</summary>
    public class DownHillTests
    {
        /// <summary>
        /// Most scripts open with this: five frames pass, then the TapButton that the ready screen
        /// shows (D1) is clicked to start a run.
        /// </summary>
        const string Start = "frames 5;click TapButton;";
        // With no input the rider drifts to world -x (screen right); a tap after five seconds
        // swings it back into the obstacle of the third tile.
        const string HitObstacle = Start + "frames 300;down 0 800 900;frames 2;up 0;frames 150;where Player(Clone);screen;";
        /// <summary>
        /// A short tap: pointer 0 goes down at (900, 900), stays down for two frames, is released,
        /// then one more frame runs.
        /// </summary>
        const string Tap = "down 0 900 900;frames 2;up 0;frames 1;";

        /// <summary>
        /// A null data path is passed on to HostRun as is. Giving the same path from
        /// HostRun.NewDataPath to two calls lets the second run load what the first saved, as D5,
        /// D7 and D8 do.
        /// </summary>
        static string Play(string commands, string data = null)
        {
            return HostRun.Play("downhill", commands, data);
        }

        /// <summary>Every position printed by `where name`.</summary>
        static List<Vector3> At(string output, string name)
        {
            // Keeps the first vector of each match in print order, so index 0 is the earliest
            // `where` of that name and index 1 the next.
            return HostRun.Where(output, name).Select(p => p[0]).ToList();
        }

        [Fact]
        public void D1_Five_tiles_the_rider_and_the_ready_screen_with_the_best_score()
        {
            string output = Play("frames 2;screen;where Player(Clone)");
            // The five tiles show up as five NearMiss text meshes in the screen dump.
            Assert.Equal(5, Regex.Matches(output, "textmesh NearMiss:").Count);
            // Assert.Equal goes through Vector3.Equals, which compares exactly, not through the
            // approximate ==, so the rider must stand at exactly (0, 1, 40).
            Assert.Equal(new Vector3(0, 1, 40), At(output, "Player(Clone)")[0]);
            Assert.Contains("text TopText: Best: 0", output);
            Assert.Contains("button TapButton", output);
        }

        [Fact]
        public void D2_A_tap_toggles_the_side_a_long_tap_curves_sharply_and_left_right_mode_follows_the_half()
        {
            // Two pairs of samples 30 frames apart: the first after a short tap, the second after
            // a press held for 40 frames.
            string toggle = Play(Start + "frames 150;" + Tap + "frames 240;where Player(Clone);frames 30;where Player(Clone);"
                + "down 0 900 900;frames 40;up 0;frames 240;where Player(Clone);frames 30;where Player(Clone)");
            List<Vector3> p = At(toggle, "Player(Clone)");
            // Each slope is dx/dz between the two samples of a pair, so the sideways drift per
            // unit travelled downhill.
            float slope1 = (p[1].x - p[0].x) / (p[1].z - p[0].z), slope2 = (p[3].x - p[2].x) / (p[3].z - p[2].z);
            // The long hold must curve to the other side and more than twice as steeply. For
            // example, slope1 0.3 needs slope2 below -0.6.
            Assert.True(slope1 > 0 && slope2 < -2 * slope1, slope1 + " " + slope2);

            // In left/right mode the two taps land at x 100 rather than 900. The rider must then
            // move toward world +x, against the no-input drift to -x.
            string leftRight = Play("frames 2;click OpenSettings;toggle ToggleControl off;toggle LeftRightControl on;" + Start
                + "frames 60;down 0 100 900;frames 2;up 0;frames 1;down 0 100 900;frames 2;up 0;frames 240;"
                + "where Player(Clone);frames 30;where Player(Clone)");
            p = At(leftRight, "Player(Clone)");
            Assert.True(p[1].x > p[0].x, leftRight);
        }

        [Fact]
        public void D3_The_oldest_tile_is_dropped_as_the_rider_passes()
        {
            // The first `where` runs at frame 2, before any run starts. The second runs 360 frames
            // after the start.
            string output = Play("frames 2;where TileA(Clone);" + Start + "frames 360;where TileA(Clone)");
            List<Vector3> oldest = At(output, "TileA(Clone)");
            Assert.Equal(0f, oldest[0].z);
            // Once the rider has passed, the first TileA(Clone) found no longer sits at z 0 but at
            // z 20.
            Assert.Equal(20f, oldest[1].z);
        }

        [Fact]
        public void D4_Coins_combo_gates_near_misses_objectives_and_stages_score()
        {
            // Fifteen dumps 10 frames apart cover the first 150 frames without input. After that
            // come five short taps, each followed by eight dumps 30 frames apart.
            string screens = string.Concat(Enumerable.Repeat("frames 10;screen;", 15));
            string snake = string.Concat(Enumerable.Repeat(Tap + string.Concat(Enumerable.Repeat("frames 30;screen;", 8)), 5));
            string output = Play(Start + screens + snake);
            // Distinct keeps each score once, in order of first appearance, so repeated dumps of
            // an unchanged score fold into one value.
            IEnumerable<string> scores = Regex.Matches(output, @"text ScoreText: (\d+)").Select(m => m.Groups[1].Value).Distinct();
            // Coins 9, 20, 31 (a streak, times the stage multiplier 1.1), the gate 11, a near miss
            // 11, the objective 22 (state 1 doubles it).
            Assert.Equal("0 9 29 60 71 82 104", string.Join(" ", scores.Take(7)));
            Assert.Contains("text ComboText: 2x Combo!", output);
            Assert.Contains("text ComboText: 3x Combo!", output);
            Assert.Contains("textmesh NearMiss: 11", output);
            Assert.Contains("text ComboText: Stage 2", output);
            // The no-input start and the taps never meet an obstacle, so the Hit sound never
            // plays.
            Assert.DoesNotContain("plays Hit", output);
        }

        [Fact]
        public void D5_An_obstacle_or_leaving_the_track_kills_and_the_best_score_is_saved_and_reported()
        {
            // A fresh folder starts the best score at 0, so the first run sets it to 181.
            string data = HostRun.NewDataPath();
            string output = Play(HitObstacle, data);
            Assert.Contains("AudioSource Sound plays Hit", output);
            Assert.Contains("GameServices: score 181 reported to Default", output);
            Assert.Contains("text TopText: Best: 181", output);
            Assert.Contains("button RetryButton", output);
            Assert.Contains("button SecondChance", output);
            // The rider dies inside the obstacle band, between world x -8 and -6.
            Assert.InRange(At(output, "Player(Clone)")[0].x, -8, -6);

            // The dump at frame 2 of the second run shows the best loaded from the shared folder.
            // Then 700 frames without taps drift the rider past x -13, off the track, where Hit
            // plays.
            output = Play("frames 2;screen;" + Start + "frames 700;where Player(Clone)", data);
            Assert.Contains("text TopText: Best: 181", output);
            Assert.Contains("plays Hit", output);
            Assert.True(At(output, "Player(Clone)")[0].x < -13);
        }

        [Fact]
        public void D6_A_second_chance_keeps_the_score_once_and_retry_starts_afresh()
        {
            // HitObstacle ends on a screen, so screens[1] holds the death screen and the rewarded
            // video. screens[2] is the resumed run, screens[3] the second death and screens[4] the
            // screen after Retry.
            string output = Play(HitObstacle + "click SecondChanceButton;frames 1;click TapButton;frames 1;screen;"
                + "frames 900;screen;click RetryButton;frames 1;where Player(Clone);screen");
            string[] screens = output.Split("> screen");
            Assert.Contains("Advertisement.Show rewardedVideo: Finished", screens[1]);
            // The score kept by the second chance is read from the first ScoreText in screens[2].
            // It must not fall below the 181 of the first death.
            Assert.True(int.Parse(Regex.Match(screens[2], @"ScoreText: (\d+)").Groups[1].Value) >= 181, screens[2]);
            Assert.Contains("PlayerDied", screens[2]);
            Assert.Contains("button RetryButton", screens[3]);
            // A second chance is offered only once: after the second death only Retry remains.
            Assert.DoesNotContain("SecondChance", screens[3]);
            Assert.Equal(new Vector3(0, 1, 40), At(output, "Player(Clone)").Last());
            Assert.Contains("button TapButton", screens[4]);
            // After Retry the near-miss texts are cleared as well, so no "NearMiss: 1…" is left
            // from the last run.
            Assert.DoesNotContain("NearMiss: 1", screens[4]);
        }

        [Fact]
        public void D7_The_carousel_snaps_locked_slots_unlock_by_video_for_good_and_R_locks_them()
        {
            string data = HostRun.NewDataPath();
            string output = Play("frames 2;screen;drag Carousel -400;frames 60;where Slot1;where CH_FireFighter;"
                + "click Unlock1Button;frames 1;where CH_FireFighter", data);
            // The dot in the pattern matches any one character, so the three snapshots may carry
            // any suffix. Each must be 512x512.
            Assert.Equal(3, Regex.Matches(output, "rawimage Snapshot.: 512x512").Count);
            // After a 400-pixel drag to the left and 60 frames, the carousel has settled Slot1
            // near x 540 rather than where the drag left it.
            Assert.InRange(At(output, "Slot1")[0].x, 535, 545);
            // Choosing the locked slot only plays Error. After the unlock video, CH_FireFighter
            // becomes active at the spawn point.
            Assert.Contains("plays Error", output);
            Assert.Contains("no active Transform named CH_FireFighter", output);
            Assert.Equal(new Vector3(0, 1, 40), At(output, "CH_FireFighter")[0]);

            // The screen at frame 2 shows that the unlock was saved: Unlock1Button is gone while
            // slot 2 stays locked. The R key locks the slots again, which the third Play confirms.
            output = Play("frames 2;screen;key R;frames 1", data);
            Assert.DoesNotContain("Unlock1Button", output);
            Assert.Contains("button Unlock2Button", output);
            Assert.Contains("button Unlock1Button", Play("frames 2;screen", data));
        }

        [Fact]
        public void D8_Settings_open_and_close_switch_controls_with_hints_and_keep_volume_and_mute()
        {
            string data = HostRun.NewDataPath();
            string output = Play("frames 2;click OpenSettings;screen;toggle ToggleControl off;toggle LeftRightControl on;"
                + "slide Volume 0.4;toggle Mute on;click CloseSettings;screen", data);
            // screens[1] is the open settings panel, and screens[2] the screen after it closes in
            // left/right mode.
            string[] screens = output.Split("> screen");
            Assert.Contains("button CloseSettings", screens[1]);
            Assert.Contains("text ToggleAreaInfo", screens[1]);
            Assert.DoesNotContain("CloseSettings", screens[2]);
            Assert.DoesNotContain("ToggleAreaInfo", screens[2]);
            Assert.Contains("text LeftAreaInfo: Left", screens[2]);
            Assert.Contains("text RightAreaInfo: Right", screens[2]);

            // A second run on the same folder reads the saved volume and mute. The Select sound of
            // the OpenSettings click is already muted.
            output = Play("frames 2;click OpenSettings;screen", data);
            Assert.Contains("slider Volume: 0.4", output);
            Assert.Contains("toggle Mute: on", output);
            Assert.Contains("plays Select (muted)", output);
        }

        [Fact]
        public void D9_The_marker_holds_to_the_bottom_edge_and_game_services_log_in()
        {
            string output = Play("frames 2;where Marker;frames 60;where Marker");
            Assert.Contains("GameServices: signed in", output);
            // The camera starts above the first tiles: the rider is below the screen until it
            // catches up.
            Assert.Matches(@"> where Marker\s+Marker at .* screen \(540.00, 60.00,", output);
            // At frame 62 the marker has caught up and stands at the rider's spawn point.
            Assert.Equal(new Vector3(0, 1, 40), At(output, "Marker")[1]);
        }
    }

    /// <summary>The DownHill rules, in-process on the scene host/ builds.</summary>
    [Collection("Engine")]
    public class DownHillRuleTests
    {
        /// <summary>
        /// Covers both instance and static non-public members, so one set of flags reaches Coin's
        /// static fields and Game's instance methods.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Engine state is static, so it is reset before the scene is built. A fresh data path
        /// keeps saved best scores and unlocks from carrying over. Two frames run before
        /// Game.Instance is read.
        /// </summary>
        static Game Scene()
        {
            EngineLoop.Reset();
            App.Instance = null;
            Application.persistentDataPath = HostRun.NewDataPath();
            DownHillScene.Build().SetActive(true);
            Frames(2);
            return Game.Instance;
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // A fixed step of 1/60 s makes 60 frames one second and 30 frames half a second,
                // which the timings below rely on.
                EngineLoop.RunFrame(1 / 60f);
            }
        }

        static Player Rider()
        {
            // First throws InvalidOperationException if no Player is named Player(Clone).
            return Object.FindObjectsOfType<Player>().First(p => p.name == "Player(Clone)");
        }

        static object Call(object target, string method)
        {
            // Invokes with no arguments, so only parameterless methods work. A wrong name makes
            // GetMethod return null and Invoke fail with NullReferenceException.
            return target.GetType().GetMethod(method, Private).Invoke(target, null);
        }

        [Fact]
        public void D4_Coins_within_half_a_second_extend_the_streak_and_a_pause_restarts_it()
        {
            Game game = Scene();
            Player rider = Rider();
            // Coin keeps its streak in static fields, which a previous test may have left set.
            // Resetting them starts with no streak.
            typeof(Coin).GetField("currentCollectStreak", Private).SetValue(null, 0);
            typeof(Coin).GetField("lastCollectTime", Private).SetValue(null, -1f);
            var gains = new List<int>();
            // Counting the collecting frame, the second coin comes 21 frames (0.35 s) after the
            // first and the third comes 41 frames (0.68 s) later. Only the second gap is within
            // half a second.
            foreach (int wait in new[] { 0, 20, 40 })
            {
                Frames(wait);
                // A trigger sphere put on the rider overlaps it on the next frame's contact pass,
                // which collects the coin.
                var coin = new GameObject("Coin", typeof(SphereCollider), typeof(Coin));
                coin.GetComponent<SphereCollider>().isTrigger = true;
                coin.GetComponent<Coin>().Score = 10;
                coin.transform.position = rider.transform.position;
                int before = rider.Score;
                Frames(1);
                gains.Add(rider.Score - before);
            }
            // The second coin extends the streak (20), and the third, after the pause, starts
            // again at the first coin's 9.
            Assert.Equal(new[] { 9, 20, 9 }, gains);
            Assert.Equal("2x Combo!", game.GetGameUi().ComboText.text);
        }

        [Fact]
        public void D4_A_state_multiplies_scores_holds_against_lower_states_for_five_seconds()
        {
            Scene();
            Player rider = Rider();
            rider.SetState(2);
            // 10 × 3 × 1.1 = 33, consistent with a factor of state + 1 and the stage multiplier
            // 1.1. Passing false skips the state: 10 × 1.1 = 11.
            Assert.Equal(33f, rider.AddScore(10), 3);
            Assert.Equal(11f, rider.AddScore(10, false), 3);
            rider.SetState(1);
            // A lower state does not replace a higher one while the higher one is held.
            Assert.Equal(2, rider.State);
            // A single five-second update ends the hold and drops the state to 0, after which
            // state 1 is accepted.
            rider.UpdatePlayer(5f);
            Assert.Equal(0, rider.State);
            rider.SetState(1);
            Assert.Equal(1, rider.State);
        }

        [Fact]
        public void D2_The_rider_turns_only_on_the_ground()
        {
            Scene();
            Player rider = Rider();
            // Lifting the rider 5 units puts it in the air. The rotation after one airborne update
            // must survive a second update unchanged.
            rider.transform.position += Vector3.up * 5;
            rider.UpdatePlayer(0.1f);
            Quaternion air = rider.transform.rotation;
            rider.UpdatePlayer(0.1f);
            Assert.Equal(air, rider.transform.rotation);
            rider.transform.position -= Vector3.up * 5;
            rider.UpdatePlayer(0.1f);
            Assert.NotEqual(air, rider.transform.rotation);
        }

        [Fact]
        public void D4_A_near_miss_scores_once_per_closer_band_of_a_third_of_the_range()
        {
            Scene();
            Player rider = Rider();
            Obstacle obstacle = new GameObject("Rock", typeof(Obstacle)).GetComponent<Obstacle>();
            obstacle.TextMesh = new GameObject("Text", typeof(TextMesh)).GetComponent<TextMesh>();
            // At x 200 the obstacle is far from the track. One frame lets it set up before
            // UpdateObstacle is called directly.
            obstacle.transform.position = new Vector3(200, 0, 0);
            Frames(1);
            var seen = new List<string>();
            // Gaps are distances along x. 7 is out of range. 5 and 4.5 share the first band, and
            // going back out to 6 scores nothing new. 3 and 1 reach the second and third bands,
            // scoring 22 and 33.
            foreach (float gap in new[] { 7f, 5f, 4.5f, 6f, 3f, 1f })
            {
                rider.transform.position = new Vector3(200 + gap, 0, 0);
                obstacle.UpdateObstacle(rider);
                seen.Add(obstacle.TextMesh.text + "/" + rider.State);
            }
            Assert.Equal(new[] { "/0", "11/1", "11/1", "11/1", "22/2", "33/3" }, seen);
            Assert.Equal(Color.red, obstacle.TextMesh.color);
        }

        [Fact]
        public void D4_Each_fifth_tile_of_a_run_is_a_stage_raising_multiplier_and_capped_pitch_until_death()
        {
            Game game = Scene();
            // isRunning is a private field of Game's base class, so it is set there. Tiles count
            // toward stages only during a run.
            game.GetType().BaseType.GetField("isRunning", Private).SetValue(game, true);
            for (int i = 0; i < 4; i++)
            {
                Call(game, "CreateNextTile");
            }
            Assert.Equal(1, game.GetCurrentStage());
            Call(game, "CreateNextTile");
            // The fifth tile of the run begins stage 2: multiplier 1.2, the "Stage 2" banner, and
            // music pitch 1.2.
            Assert.Equal(2, game.GetCurrentStage());
            Assert.Equal(1.2f, game.GetCurrentScoreMultipliser(), 4);
            Assert.Equal("Stage 2", game.GetGameUi().ComboText.text);
            Assert.Equal(1.2f, game.SoundManager.MutateGameMusicSource.pitch, 4);
            // With the multiplier put back to 1, five more tiles still leave the pitch at exactly
            // 2, the cap.
            game.stageScoreMultiplier = 1;
            for (int i = 0; i < 5; i++)
            {
                Call(game, "CreateNextTile");
            }
            Assert.Equal(2f, game.SoundManager.MutateGameMusicSource.pitch);
            Rider().Die();
            // Death returns the stage to 1.
            Assert.Equal(1, game.GetCurrentStage());
        }

        [Fact]
        public void D3_Tiles_are_picked_by_weight_in_a_run_and_their_obstacles_switched_scaled_swapped_turned()
        {
            Game game = Scene();
            // Seed 3 makes the draws repeatable. Outside a run, every one of 20 draws is the first
            // prefab.
            Random.InitState(3);
            Assert.All(Enumerable.Range(0, 20), i => Assert.Same(game.TilePrefabs[0], Call(game, "GetNextTile")));
            game.GetType().BaseType.GetField("isRunning", Private).SetValue(game, true);
            // In a run, prefab 1 must make up about a third of 3000 draws, within 900 to 1100.
            int b = Enumerable.Range(0, 3000).Count(i => Call(game, "GetNextTile") == (object)game.TilePrefabs[1]);
            Assert.InRange(b, 900, 1100);

            List<GameObject> obstacles = Enumerable.Range(0, 40).Select(i => Object.Instantiate(game.TilePrefabs[1]).Obstacles[0]).ToList();
            // One frame runs the setup of the 40 copies, which switches obstacles off, scales
            // them, or swaps and turns their children.
            Frames(1);
            List<GameObject> on = obstacles.Where(o => o.activeSelf).ToList();
            Assert.InRange(on.Count, 24, 39);
            Assert.All(on, o => Assert.InRange(o.transform.localScale.x, 1.6f, 2f));
            Assert.Contains(on, o => o.transform.GetChild(2).gameObject.activeSelf);
            foreach (GameObject o in on)
            {
                Transform rock = o.transform.GetChild(1), tree = o.transform.GetChild(2);
                // Of child 1 (rock) and child 2 (tree), exactly one is active, and that one is
                // turned away from identity.
                Assert.NotEqual(rock.gameObject.activeSelf, tree.gameObject.activeSelf);
                Assert.NotEqual(Quaternion.identity, (rock.gameObject.activeSelf ? rock : tree).localRotation);
            }
        }

        [Fact]
        public void D8_Music_crosses_from_menu_to_game_and_back_and_volume_and_mute_apply()
        {
            Game game = Scene();
            SoundManager sound = game.SoundManager;
            sound.SetMasterVolume(0.5f);
            Frames(30);
            // After 30 frames on the menu, the menu music plays at the master volume of 0.5.
            Assert.Equal(0.5f, sound.MenuMusicSource[0].volume);
            AppBinder.Ui.GetPanel<ReadyUi>(UiPanel.Ready).ScreenTapped();
            Frames(30);
            // Half a second after the tap, the menu music is silent and the game music is up to
            // about the master volume.
            Assert.Equal(0f, sound.MenuMusicSource[0].volume);
            Assert.InRange(sound.GameMusicSource[0].volume, 0.5f, 0.55f);
            Assert.False(sound.BikeSource.mute);
            sound.SetMuted(true);
            Assert.True(sound.GameMusicSource[0].mute && sound.MenuMusicSource[0].mute && sound.SoundSource.mute);
            Rider().Die();
            // Death mutes the bike sound and lowers the music pitch to 0.8. Retry fades back to
            // the menu music.
            Assert.True(sound.BikeSource.mute);
            Assert.Equal(0.8f, sound.MutateGameMusicSource.pitch);
            game.GetGameUi().RetryButtonClicked();
            Frames(30);
            Assert.Equal(0f, sound.GameMusicSource[0].volume);
            Assert.True(sound.MenuMusicSource[0].volume >= 0.5f);
        }

        [Fact]
        public void D6_After_a_used_second_chance_retry_and_a_tap_start_a_new_run()
        {
            Game game = Scene();
            ReadyUi ready = AppBinder.Ui.GetPanel<ReadyUi>(UiPanel.Ready);
            ready.ScreenTapped();
            Rider().Die();
            game.GetGameUi().SecondChanceVideoCompleted();
            ready.ScreenTapped();
            Rider().Die();
            game.GetGameUi().RetryButtonClicked();
            Frames(1);
            ready.ScreenTapped();
            // The stub Animator keeps parameters in a private dictionary named values. The key
            // shows that Running was set on the rider's Animator.
            var values = (Dictionary<string, object>)typeof(Animator).GetField("values", Private).GetValue(Rider().Animator);
            Assert.True(values.ContainsKey("Running"));
        }

        [Fact]
        public void D9_The_scarf_texture_scrolls_with_time()
        {
            Scene();
            Frames(60);
            scarf scarf = Rider().GetComponentInChildren<scarf>();
            // Precision 4 leaves room for float rounding between the scarf's offset and -Time.time
            // × 0.5.
            Assert.Equal(-Time.time * 0.5f, scarf.scarfMat.GetTextureOffset("_MainTex").y, 4);
            Assert.Equal(new Vector2(1, 2), scarf.scarfMat.GetTextureScale("_MainTex"));
        }
    }
}
