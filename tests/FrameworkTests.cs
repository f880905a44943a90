/*
 * Checks the framework in two ways. FrameworkTests plays whole game scenes through HostRun.Play
 * using a semicolon-separated script of commands (frames, click, down/up, key, slide, screen,
 * where). It then asserts on the printed text, often splitting it at the echoed "> screen" markers
 * to examine each snapshot. FrameworkRuleTests builds GameObjects and components directly and
 * advances frames with EngineLoop.RunFrame, checking one rule per test. Those rule tests share the
 * static calls log and each begins with EngineLoop.Reset. They sit in the xUnit "Engine"
 * collection, so xUnit runs them one after another rather than in parallel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using WELTENEX;
using Xunit;

namespace Tests
{
    /// <summary>The framework's jobs, played through host/ in the game scenes.</summary>
    public class FrameworkTests
    {
        /// <summary>
        /// Takes the last report HostRun.Where finds for the named object and returns its second
        /// vector. W4 reads that vector as a screen position in a 1080x1920 frame plus a z value.
        /// </summary>
        static Vector3 OnScreen(string output, string name)
        {
            // Last() picks the latest report when the output holds several.
            return HostRun.Where(output, name).Last()[1];
        }

        [Fact]
        public void W1_App_starts_the_services_and_controllers_and_the_game()
        {
            // Two frames let the scene start. The assertions expect ads initialized with the
            // scene's game id, the ready panel's TapButton, no score panel yet and no logged
            // error.
            string output = HostRun.Play("piratehunt", "frames 2;screen");
            Assert.Contains("Advertisement.Initialize piratehunt", output);
            Assert.Contains("button TapButton", output);
            Assert.DoesNotContain("ScoreText", output);
            Assert.DoesNotContain("ERROR", output);
        }

        [Fact]
        public void W2_Touches_are_finalized_on_release_and_Escape_quits()
        {
            // Starts play, presses finger 0 at (100, 960), holds it for 40 frames and releases it.
            // The finalize log shows the release position. Escape then quits, so the trailing
            // screen command is never echoed.
            string output = HostRun.Play("piratehunt", "frames 2;click TapButton;down 0 100 960;frames 40;up 0;frames 1;key Escape;frames 1;screen");
            Assert.Contains("System: Finalize newPos: (100.00, 960.00)", output);
            Assert.Contains("Application.Quit", output);
            Assert.DoesNotContain("> screen", output);
        }

        [Fact]
        public void W4_The_third_person_camera_keeps_the_sailing_player_in_view()
        {
            // Takes two where reports 240 frames apart while the player sails.
            string output = HostRun.Play("piratehunt", "frames 2;click TapButton;frames 60;where Player(Clone);frames 240;where Player(Clone)");
            // Splitting at the second frames echo leaves one where report in each of the two
            // parts, and both must lie on screen with z from 5 to 10.
            foreach (string part in output.Split("> frames 240"))
            {
                Vector3 p = OnScreen(part, "Player(Clone)");
                Assert.InRange(p.x, 0, 1080);
                Assert.InRange(p.y, 0, 1920);
                Assert.InRange(p.z, 5, 10);
            }
        }

        [Fact]
        public void W5_Ready_tap_starts_death_shows_retry_and_retry_readies_again()
        {
            // screens[0] is the text before the first screen command, and screens[1] to [4] are
            // the ready, playing, dead and retried snapshots. The 12000 frames without input give
            // the run time to end in death.
            string[] screens = HostRun.Play("piratehunt",
                "frames 2;screen;click TapButton;frames 2;screen;frames 12000;screen;click RetryButton;frames 2;screen").Split("> screen");
            Assert.Contains("button TapButton", screens[1]);
            Assert.DoesNotContain("ScoreText", screens[1]);
            // During play the score panel shows 0, and a fresh data folder means Best is also 0.
            Assert.Contains("text ScoreText: 0", screens[2]);
            Assert.Contains("text TopText: Best: 0", screens[2]);
            Assert.DoesNotContain("button", screens[2]);
            // The death panel offers both Retry and SecondChance, and Retry leads back to the
            // ready panel.
            Assert.Contains("button RetryButton", screens[3]);
            Assert.Contains("button SecondChanceButton", screens[3]);
            Assert.Contains("button TapButton", screens[4]);
            Assert.DoesNotContain("ScoreText", screens[4]);
        }

        [Fact]
        public void W6_A_finished_video_gives_the_second_chance_once()
        {
            string output = HostRun.Play("piratehunt",
                "frames 2;click TapButton;frames 12000;screen;click SecondChanceButton;frames 2;screen;click TapButton;frames 12000;screen");
            // screens[1] is the first death, [2] follows the second chance and [3] is the second
            // death.
            string[] screens = output.Split("> screen");
            Assert.Contains("button SecondChanceButton", screens[1]);
            // No "not interactable" flag means a video can be shown.
            Assert.DoesNotContain("not interactable", screens[1]);
            Assert.Contains("Advertisement.Show rewardedVideo: Finished", output);
            Assert.Contains("button TapButton", screens[2]);
            Assert.Contains("button RetryButton", screens[3]);
            // After the second chance has been used, the next death offers only Retry.
            Assert.DoesNotContain("SecondChanceButton", screens[3]);
        }

        [Fact]
        public void W7_Preferences_and_best_score_persist_across_a_restart()
        {
            // Both runs get the same fresh data folder, so the second run can read only what the
            // first run saved.
            string data = HostRun.NewDataPath();
            // Sets volume to 0.3 and then plays 1200 frames so a score is earned.
            string first = HostRun.Play("downhill", "frames 2;click OpenSettings;slide Volume 0.3;click CloseSettings;click TapButton;frames 1200;screen", data);
            // The pattern requires a nonzero best, so an empty match means no score was recorded.
            string best = Regex.Match(first, "Best: [1-9][0-9]*").Value;
            Assert.NotEqual("", best);
            string second = HostRun.Play("downhill", "frames 2;click OpenSettings;screen", data);
            // After the restart the ready panel shows the same best and the slider keeps 0.3.
            Assert.Contains("text TopText: " + best, second);
            Assert.Contains("slider Volume: 0.3", second);
        }
    }

    /// <summary>The framework's rules, in-process on the engine stand-in.</summary>
    [Collection("Engine")]
    public class FrameworkRuleTests
    {
        /// <summary>
        /// Shared call log. Probes append an uppercase letter in Initialize, a lowercase one in
        /// UpdateController and "!" in StartGame, and a Receiver appends its object's name. Each
        /// test clears it before use.
        /// </summary>
        static string calls;

        class UiProbe : UiController
        {
            /// <summary>
            /// Writes "U" only if AppBinder.Prefs already exists when the UI initializes, so W1's
            /// expected string also checks that order.
            /// </summary>
            public override void Initialize() { calls += AppBinder.Prefs != null ? "U" : "?"; }
            public override void UpdateController(float d) { calls += "u"; }
        }

        class InputProbe : InputController
        {
            void Update() { }
            public override void Initialize() { calls += "I"; }
            public override void UpdateController(float d) { calls += "i"; }
        }

        class CameraProbe : CameraController
        {
            public override void Initialize() { calls += "C"; }
            public override void UpdateController(float d) { calls += "c"; }
        }

        class SuspendProbe : SuspendResumeController
        {
            public override void Initialize() { calls += "S"; }
            public override void UpdateController(float d) { calls += "s"; }
        }

        class AdsProbe : AdsController
        {
            public override void Initialize() { calls += "A"; }
            public override void UpdateController(float d) { calls += "a"; }
        }

        class GameProbe : GameController
        {
            public override void Initialize() { calls += "G"; }
            public override void UpdateController(float d) { calls += "g"; }
            public override void StartGame() { calls += "!"; }
        }

        /// <summary>
        /// Records the last Pause argument so the camera test can see whether a config is paused.
        /// </summary>
        class PauseProbe : DefaultCameraConfig
        {
            public bool Paused;
            public override void Pause(bool pause) { Paused = pause; }
        }

        class Receiver : InputReceiver
        {
            public bool Stop;
            /// <summary>
            /// Returning Stop tells the input controller whether this receiver takes the touch.
            /// </summary>
            public override bool HandleMouseInput(MouseInputData data) { calls += name; return Stop; }
        }

        static T Make<T>(string name = "x") where T : Component
        {
            return new GameObject(name).AddComponent<T>();
        }

        /// <summary>
        /// Clears engine state and points persistentDataPath at a fresh folder, so saved prefs and
        /// scores from other tests are not read.
        /// </summary>
        static AppBinder Binder()
        {
            EngineLoop.Reset();
            Application.persistentDataPath = HostRun.NewDataPath();
            return Make<AppBinder>();
        }

        /// <summary>
        /// Redirects Console.Out while the action runs so log lines can be asserted on. The finally
        /// block restores the old writer even if the action throws.
        /// </summary>
        static string Captured(Action action)
        {
            TextWriter old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        [Fact]
        public void W1_App_initializes_and_updates_in_order_and_a_second_App_is_destroyed()
        {
            AppBinder binder = Binder();
            // Clears any App singleton left by an earlier test so this App becomes the instance.
            App.Instance = null;
            calls = "";
            binder._UiController = binder.gameObject.AddComponent<UiProbe>();
            binder._InputController = binder.gameObject.AddComponent<InputProbe>();
            binder._CameraController = binder.gameObject.AddComponent<CameraProbe>();
            binder._SuspendResumeController = binder.gameObject.AddComponent<SuspendProbe>();
            binder._AdsController = binder.gameObject.AddComponent<AdsProbe>();
            binder._GameController = binder.gameObject.AddComponent<GameProbe>();
            App app = binder.gameObject.AddComponent<App>();
            app.AppBinder = binder;
            EngineLoop.RunFrame(0.1f);
            // Initialize runs in the order UI, Input, Camera, SuspendResume, Ads, Game, then
            // StartGame. In the same frame one update round follows in that same order.
            Assert.Equal("UICSAG!uicsag", calls);

            App second = null;
            string output = Captured(() =>
            {
                var go = new GameObject("App2");
                // In Unity a component added to an inactive GameObject does not wake until
                // activation, so AppBinder is assigned before the second App starts.
                go.SetActive(false);
                second = go.AddComponent<App>();
                second.AppBinder = binder;
                go.SetActive(true);
                EngineLoop.RunFrame(0.1f);
            });
            Assert.Contains("ERROR: App ERROR! You have added a secound App. GameObject: App2", output);
            // The second App is destroyed, and Unity's overloaded == treats a destroyed object as
            // null.
            Assert.True(second == null);
            Assert.Same(app, App.Instance);
            // The frame adds only one more update round, coming from the first App.
            Assert.Equal("UICSAG!uicsaguicsag", calls);
        }

        [Fact]
        public void MouseInputData_clicks_when_short_and_still_and_holds_once_when_long_and_still()
        {
            EngineLoop.Reset();
            // Makes a default InputControllerConfig active. Per the comment below, its limits are
            // 0.5 s and 5 px.
            ScriptableObject.CreateInstance<InputControllerConfig>().SetActive();
            string log = "";
            // Each touch is finger 0 starting at time 0 at the origin. Moved logs the x of each
            // movement delta.
            Func<MouseInputData> touch = () =>
            {
                var d = new MouseInputData(0, 0f, Vector2.zero);
                d.Moved += (m, v) => log += "M" + v.x;
                d.Clicked += m => log += "C";
                d.Hold += m => log += "H";
                d.Released += m => log += "R";
                return d;
            };
            // At the limits (0.5 s, 5 px) it is still a click.
            touch().Finalize(0.5f, new Vector2(5, 0));
            // Trace: a 5 px move gives M5; 0.5 s and 5 px are still within limits, so C; then R on
            // release.
            Assert.Equal("M5CR", log);
            log = "";
            MouseInputData held = touch();
            held.UpdateData(0.6f, Vector2.zero);
            held.UpdateData(0.7f, Vector2.zero);
            held.Finalize(0.8f, Vector2.zero);
            // Two still updates past 0.5 s raise Hold only once, and a hold gives no click.
            Assert.Equal("HR", log);
            // Once beyond the tolerance it neither holds nor clicks, even back at the start.
            log = "";
            MouseInputData moved = touch();
            moved.UpdateData(0.1f, new Vector2(6, 0));
            moved.UpdateData(0.9f, Vector2.zero);
            moved.Finalize(1f, Vector2.zero);
            // The move to 6 gives M6 and the return gives M-6. Exceeding the tolerance rules out
            // both Hold (even at 0.9 s) and Click.
            Assert.Equal("M6M-6R", log);
        }

        /// <summary>
        /// A camera tagged MainCamera sits 10 units above the origin and looks straight down, so
        /// the screen centre (540, 960) aims its ray at the origin.
        /// </summary>
        static InputController TopDownInput()
        {
            EngineLoop.Reset();
            var cam = new GameObject("Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 10, 0);
            cam.transform.rotation = Quaternion.Euler(90, 0, 0);
            cam.AddComponent<Camera>();
            var input = Make<InputController>();
            input.Config = ScriptableObject.CreateInstance<InputControllerConfig>();
            return input;
        }

        /// <summary>
        /// The downward ray meets a (y 5), then b (y 3), then c (y 1). Because b returns Stop, c is
        /// never asked, giving "ab".
        /// </summary>
        [Fact]
        public void W2_Receivers_under_a_new_touch_are_asked_in_hit_order_until_one_takes_it()
        {
            InputController input = TopDownInput();
            Make<Receiver>("c").transform.position = new Vector3(0, 1, 0);
            Make<Receiver>("a").transform.position = new Vector3(0, 5, 0);
            Make<Receiver>("b").transform.position = new Vector3(0, 3, 0);
            foreach (Receiver r in UnityEngine.Object.FindObjectsOfType<Receiver>())
            {
                r.gameObject.AddComponent<BoxCollider>();
                r.Stop = r.name == "b";
            }
            input.Initialize();
            int downs = 0;
            input.OnMouseDown += (all, data) => downs++;
            calls = "";
            Input.SetTouch(0, new Vector2(540, 960));
            EngineLoop.RunFrame(0.1f);
            EngineLoop.RunFrame(0.1f);
            Assert.Equal("ab", calls);
            // Holding the finger for a second frame does not raise OnMouseDown again, even though
            // b took the touch.
            Assert.Equal(1, downs);
        }

        [Fact]
        public void W3_Input_behaviours_report_taps_holds_swipes_and_the_point_under_a_touch()
        {
            InputController input = TopDownInput();
            // The ground box is 100x1x100 at the origin, so its top face is at y 0.5. That is the
            // point expected under the screen centre.
            Make<BoxCollider>("Ground").size = new Vector3(100, 1, 100);
            var point = ScriptableObject.CreateInstance<Point3DInputBehaviour>();
            input.DefaultBehaviour = point;
            input.Initialize();
            point.SetCamera(Camera.main);
            var swipe = ScriptableObject.CreateInstance<SwipeInputBehaviour>();
            swipe.Initialize(input);
            var tap = ScriptableObject.CreateInstance<TapInputBehaviour>();
            tap.Initialize(input);
            var hold = ScriptableObject.CreateInstance<HoldInputBehaviour>();
            hold.Initialize(input);
            string log = "";
            tap.Tap += left => log += left ? "T<" : "T>";
            tap.LongTap += left => log += left ? "L<" : "L>";
            hold.Down += left => log += left ? "D<" : "D>";
            hold.Up += () => log += "U";
            // Each step sets finger 0 at screen x and y 960, runs one 0.1 s frame and updates the
            // controller.
            Action<float> frame = x =>
            {
                Input.SetTouch(0, new Vector2(x, 960));
                EngineLoop.RunFrame(0.1f);
                input.UpdateController(0.1f);
            };
            frame(540);
            Assert.True(point.IsActive);
            Assert.Equal(0f, point.CurrentPoint.x, 3);
            Assert.Equal(0.5f, point.CurrentPoint.y, 3);
            frame(810);
            frame(864);
            // Trace: the touch goes 540 then 810 then 864. Distance is 864 - 540 = 324 and the
            // last delta is 864 - 810 = 54. Dividing by the 1080 px width gives 0.3 and 0.05.
            Assert.Equal(324f, swipe.Distance, 3);
            Assert.Equal(54f, swipe.Delta, 3);
            Assert.Equal(0.3f, swipe.DistanceRelative, 4);
            Assert.Equal(0.05f, swipe.DeltaRelative, 4);
            // Moving right moves the hit point along +x.
            Assert.True(point.CurrentPoint.x > point.LastPoint.x && point.LastPoint.x > 0);
            Input.RemoveTouch(0);
            EngineLoop.RunFrame(0.1f);
            // One frame after the finger lifts, the point behaviour is no longer active.
            Assert.False(point.IsActive);
            // The middle of the screen counts as its right half.
            Assert.Equal("D>U", log);
            // A one-frame touch at x 100 is short and still, so it gives D<, T<, U. The first
            // touch had moved, so it gave no tap.
            frame(100);
            Input.RemoveTouch(0);
            EngineLoop.RunFrame(0.1f);
            // Seven still frames at x 1000 last 0.7 s, beyond 0.5 s, so the release gives a long
            // tap: D>, L>, U.
            for (int i = 0; i < 7; i++)
            {
                frame(1000);
            }
            Input.RemoveTouch(0);
            EngineLoop.RunFrame(0.1f);
            Assert.Equal("D>UD<T<UD>L>U", log);
            // A second finger while the first is held: the first still gives one tap and one up.
            log = "";
            frame(100);
            Input.SetTouch(1, new Vector2(1000, 960));
            EngineLoop.RunFrame(0.1f);
            Input.RemoveTouch(0);
            EngineLoop.RunFrame(0.1f);
            // Trace: finger 0 down on the left gives D<. Finger 1 arriving logs a second D<.
            // Lifting finger 0 gives one T< and one U.
            Assert.Equal("D<D<T<U", log);
        }

        [Fact]
        public void CameraController_moves_without_overshoot_keeps_in_its_box_pauses_per_caller_and_shakes()
        {
            EngineLoop.Reset();
            var camera = Make<CameraController>();
            camera.Camera = Make<Camera>();
            Transform cam = camera.Camera.transform;
            cam.rotation = Quaternion.Euler(0, 90, 0);
            var home = ScriptableObject.CreateInstance<PauseProbe>();
            var other = ScriptableObject.CreateInstance<PauseProbe>();
            camera.defaultConfig = home;
            camera.Initialize();
            camera.SetCameraConfig(other);
            // The camera starts turned 90 degrees about y and follows the target at x 9 of the
            // config it was switched to.
            other.SetTargetPosition(new Vector3(9, 0, 0));
            // Speed 1 + 1 * distance 9, for 0.1 s.
            camera.UpdateController(0.1f);
            Assert.Equal(1f, cam.position.x, 3);
            // A 10 s step would move far past the target, yet the camera stops exactly at x 9 and
            // turns to face +z.
            camera.UpdateController(10f);
            Assert.Equal(9f, cam.position.x, 3);
            Assert.Equal(1f, Vector3.Dot(cam.forward, Vector3.forward), 3);

            var box = new GameObject("Box").transform;
            // A box of scale 4 at the origin spans -2 to 2 on each axis, so x 9 is pulled back to
            // 2.
            box.localScale = new Vector3(4, 4, 4);
            camera.SetCameraBox(box);
            camera.UpdateController(10f);
            Assert.Equal(2f, cam.position.x, 3);
            // Trace: each axis is clamped separately, so -5 becomes -2, 1 stays 1 and 3 becomes 2.
            Assert.Equal(new Vector3(-2, 1, 2), camera.CorrectPosition(new Vector3(-5, 1, 3)));
            camera.SetCameraBox(null);

            // Pauses are kept per caller, and a caller pausing twice still needs only one release.
            // The camera stays paused while b holds it and unpauses once b releases.
            object a = "a", b = "b";
            camera.Pause(a);
            camera.Pause(a);
            camera.Pause(b);
            camera.Pause(a, false);
            Assert.True(other.Paused);
            camera.Pause(b, false);
            Assert.False(other.Paused);
            camera.Pause(a);
            // A pause held across ReturnToDefault carries over to the default config.
            camera.ReturnToDefault();
            Assert.True(home.Paused);
            camera.Pause(a, false);

            var shake = ScriptableObject.CreateInstance<DefaultCameraShake>();
            shake.Axis = new Vector2(0, 1);
            shake.Frequence = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            camera.SetCameraShake(shake);
            // Pinning the target to the current position leaves the shake as the only movement.
            home.SetTargetPosition(cam.position);
            shake.Shake(1, 0.5f);
            camera.UpdateController(0.1f);
            // After 0.1 s the camera is offset 0.2 upward along the shake's y axis. A further 1 s
            // step outlasts the shake.
            Assert.Equal(0.2f, cam.position.y, 3);
            camera.UpdateController(1f);
            Assert.False(shake.IsRunning);
        }

        [Fact]
        public void UiController_finds_opens_and_closes_panels_by_id_and_type_and_back_quits()
        {
            EngineLoop.Reset();
            var ui = Make<UiController>();
            var ready = Make<ReadyUi>();
            ready.Panel = UiPanel.Ready;
            var settings = Make<PanelController>();
            settings.Panel = UiPanel.Settings;
            ui.Panels = new PanelController[] { settings, ready };
            ui.Initialize();
            // After Initialize no panel is open.
            Assert.False(ready.IsOpen() || settings.IsOpen());
            Assert.Same(ready, ui.OpenPanel<ReadyUi>(UiPanel.Ready));
            Assert.True(ready.IsOpen() && !settings.IsOpen());
            Assert.Same(ready, ui.GetPanel<PanelController>(UiPanel.Ready));
            // A matching id with the wrong type gives null, and so does an id that is not
            // registered.
            Assert.Null(ui.GetPanel<ReadyUi>(UiPanel.Settings));
            Assert.Null(ui.GetPanel<PanelController>(UiPanel.Pause));
            ui.CloseAllPanel();
            Assert.False(ready.IsOpen());
            // With all panels closed, the back button requests quit.
            ui.HandleBackButtonPressed();
            Assert.True(Application.QuitRequested);
        }

        [Fact]
        public void AdsController_state_sets_the_VideoButton_look_and_only_a_finished_video_rewards()
        {
            AppBinder binder = Binder();
            AdsController ads = binder._AdsController = Make<AdsController>();
            try
            {
                Advertisement.SetPlacementState(PlacementState.Waiting);
                // Initializing the binder while the placement is Waiting gives the AdsController
                // its start state.
                binder.Initialize();
                foreach (PlacementState state in Enum.GetValues(typeof(PlacementState)))
                {
                    Advertisement.SetPlacementState(state);
                    // ads.State follows each PlacementState by name without an UpdateController
                    // call.
                    Assert.Equal(state.ToString(), ads.State.ToString());
                }
                var button = Make<VideoButton>();
                button.LoadingGO = new GameObject();
                button.ReadyGO = new GameObject();
                button.DisabledGO = new GameObject();
                button.Button = Make<Button>();
                int rewards = 0, changes = 0;
                button.VideoCompleteAction.AddListener(() => rewards++);
                ads.StateChanged += () => changes++;
                // Sets the placement state, runs one ads update and describes the button by its
                // active child objects, plus "+" when it is interactable.
                Func<PlacementState, string> look = state =>
                {
                    Advertisement.SetPlacementState(state);
                    ads.UpdateController(0.1f);
                    return (button.DisabledGO.activeSelf ? "disabled" : "") + (button.LoadingGO.activeSelf ? "loading" : "")
                        + (button.ReadyGO.activeSelf ? "ready" : "") + (button.Button.interactable ? "+" : "");
                };
                Advertisement.SetPlacementState(PlacementState.Waiting);
                ads.UpdateController(0.1f);
                button.Initialize();
                Assert.Equal("loading", look(PlacementState.Waiting));
                Assert.Equal("disabled", look(PlacementState.NoFill));
                Assert.Equal("disabled", look(PlacementState.NoFill));
                // StateChanged is counted once across the Waiting update and the three looks
                // above.
                Assert.Equal(1, changes);
                // Watching while NoFill gives no reward.
                button.WatchVideo();
                Assert.Equal(0, rewards);
                Assert.Equal("ready+", look(PlacementState.Ready));
                Advertisement.SetNextShowResult(ShowResult.Skipped);
                button.WatchVideo();
                Advertisement.SetNextShowResult(ShowResult.Failed);
                button.WatchVideo();
                Assert.Equal(0, rewards);
                // Skipped and Failed results give nothing, and only this third watch, with no
                // result queued, counts a reward.
                button.WatchVideo();
                Assert.Equal(1, rewards);
                // With OnlyShowReady set, a Disabled state hides every look and leaves the button
                // not interactable.
                button.OnlyShowReady = true;
                Assert.Equal("", look(PlacementState.Disabled));
                UnityEngine.Object.Destroy(button.gameObject);
                EngineLoop.RunFrame(0.1f);
                // After the button is destroyed, a Ready update no longer changes its objects.
                Assert.Equal("", look(PlacementState.Ready));
            }
            finally
            {
                // Clears the placement state so later tests do not inherit it.
                Advertisement.SetPlacementState(null);
            }
        }

        [Fact]
        public void PreferencesService_and_HighscoreService_survive_a_reload()
        {
            AppBinder binder = Binder();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture uses a comma as its decimal mark. Reading back "0.25" shows the float
            // was saved and parsed without that culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                binder.Initialize();
                AppBinder.Prefs.Set("volume", 0.25f);
                AppBinder.Prefs.Set("text", "a=b");
                AppBinder.Prefs.Set("unlocked", 1);
                // Setting null removes the key, so it reads back as a null string and the int 0.
                AppBinder.Prefs.Set<string>("unlocked", null);
                var score = new HighscoreService<int>();
                score.Initialize();
                score.AddScore(5);
                score.AddScore(3);
                // Scores 5 then 3 keep 5 as best and 3 as last.
                Assert.Equal((5, 3), (score.BestScore, score.LastScore));

                // A second Initialize reloads from the same data folder that Binder set.
                binder.Initialize();
                Assert.Equal("0.25", AppBinder.Prefs.GetString("volume"));
                Assert.Equal("a=b", AppBinder.Prefs.GetString("text"));
                Assert.Null(AppBinder.Prefs.GetString("unlocked"));
                Assert.Equal(0, AppBinder.Prefs.GetInt("unlocked"));
                score = new HighscoreService<int>();
                score.Initialize();
                Assert.Equal(5, score.BestScore);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void W8_Pause_resume_and_quit_raise_suspended_and_resumed()
        {
            EngineLoop.Reset();
            var controller = Make<SuspendResumeController>();
            string log = "";
            controller.Suspended += () => log += "S";
            controller.Resumed += () => log += "R";
            string output = Captured(() =>
            {
                // Pausing gives S, resuming gives R, and quitting gives another S.
                EngineLoop.SendApplicationPause(true);
                EngineLoop.SendApplicationPause(false);
                EngineLoop.SendApplicationQuit();
            });
            Assert.Equal("SRS", log);
            // Resuming also prints the TriggerResume log line.
            Assert.Contains("System: TriggerResume", output);
        }
    }
}
