/*
 * Builds the DownHill scene under an inactive root. An App's AppBinder holds the input, camera,
 * suspend/resume, ads, game and UI controllers, each on an object of its own. The game gets a tap
 * input behaviour, a sound manager, a Player prefab and two Tile prefabs. A character renderer
 * stands far off with its own camera and Player. The UI controller holds the in-game and ready
 * panels, whose buttons, toggles and slider call panel methods, so Program's click, toggle and
 * slide commands reach them by object name.
 */
using DownHillGame;
using UnityEngine;
using UnityEngine.UI;
using WELTENEX;

namespace Host
{
    /// <summary>
    /// The DownHill scene: the framework objects, the ready and in-game panels, the game with its
    /// Player and Tile prefabs, the character renderer and the sound manager.
    /// </summary>
    public static class DownHillScene
    {
        /// <summary>
        /// One character model per id is built under each Player, and one carousel slot per id.
        /// Index 0 is the only model active at first and the only slot unlocked.
        /// </summary>
        static readonly string[] Ids = { "CH_Skier", "CH_FireFighter", "CH_Punk" };

        public static GameObject Build()
        {
            GameObject root = SceneKit.Root();
            App app = SceneKit.Add<App>("App", root);
            // The AppBinder sits on the App's own object and is both assigned to App and kept as
            // binder for the wiring below.
            AppBinder binder = app.AppBinder = app.gameObject.AddComponent<AppBinder>();

            InputController input = binder._InputController = SceneKit.Add<InputController>("InputController", root);
            input.Config = ScriptableObject.CreateInstance<InputControllerConfig>();
            TapInputBehaviour tap = ScriptableObject.CreateInstance<TapInputBehaviour>();
            // This same instance also becomes the game's InputBehaviour, so the input controller
            // and the game share one object.
            input.DefaultBehaviour = tap;

            // The camera looks back up the hill, so the rider comes down the screen and world +x is
            // screen left, as DownHillGame's edge check expects.
            Camera camera = SceneKit.Obj("Main Camera", root, new Vector3(0, 18, 30), typeof(Camera)).GetComponent<Camera>();
            // Camera.main finds the camera by this tag, and Program's "where" command uses it for
            // screen points.
            camera.tag = "MainCamera";
            // Forward (0, -2, -1) points down and toward -z, about 63 degrees below the horizon,
            // since atan(2/1) is 63.4 degrees.
            camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -2, -1));
            CameraController cameraController = binder._CameraController = SceneKit.Add<CameraController>("CameraController", root);
            cameraController.Camera = camera;
            DownHillCameraConfig config = ScriptableObject.CreateInstance<DownHillCameraConfig>();
            config.PositionOffset = new Vector3(0, 18, 14);
            config.LookAtOffset = new Vector3(0, 0, 5);
            config.xModifier = 0.5f;
            cameraController.defaultConfig = config;
            DefaultCameraShake shake = ScriptableObject.CreateInstance<DefaultCameraShake>();
            // Over a normalised time of 0 to 1 the curve rises to 1, swings to -1 and returns to
            // 0: one full oscillation, scaled by 0.3 on each axis.
            shake.Frequence = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1), new Keyframe(0.75f, -1), new Keyframe(1, 0));
            shake.Axis = new Vector2(0.3f, 0.3f);
            cameraController.defaultShake = shake;

            binder._SuspendResumeController = SceneKit.Add<SuspendResumeController>("SuspendResumeController", root);
            binder._AdsController = SceneKit.Add<AdsController>("AdsController", root);
            // Set after the controller is stored in the binder; the binder and this line refer to
            // the same component.
            binder._AdsController.GameId = "downhill";

            DownHillGame.DownHillGame game = SceneKit.Add<DownHillGame.DownHillGame>("DownHillGame", root);
            binder._GameController = game;
            game.InputBehaviour = tap;
            game.SoundManager = BuildSound(root);
            // Built on a prefab root, so this Player stays out of the scene until a script clones
            // it.
            game.PlayerPrefab = BuildPlayer(SceneKit.Prefab("Player"));
            // TileA has weight 1, obstacle chance 1 and its obstacle at x=-6.5. TileB has weight
            // 0.5, chance 0.8 and its obstacle at x=+6.5, on the other side of the centre line.
            game.TilePrefabs = new[] { BuildTile("TileA", 1f, 1f, -6.5f), BuildTile("TileB", 0.5f, 0.8f, 6.5f) };
            // The character renderer stands aside with its own camera and Player.
            CharacterRenderer preview = game.CharacterRenderer = SceneKit.Add<CharacterRenderer>("CharacterRenderer", root);
            // x=500 is far outside a tile's 60-wide ground, which spans x from -30 to 30.
            preview.transform.position = new Vector3(500, 0, 0);
            // Set as a world position after parenting: 1 up and 3 behind the preview player, which
            // sits at the renderer's (500, 0, 0).
            preview.cam = SceneKit.Obj("PreviewCamera", preview.gameObject, new Vector3(500, 1, -3), typeof(Camera)).GetComponent<Camera>();
            preview.player = SceneKit.Add<Player>("PreviewPlayer", preview.gameObject);
            preview.player.CharacterList = Models(preview.player.gameObject);
            preview.animator = preview.player.gameObject.AddComponent<Animator>();

            UiController ui = binder._UiController = SceneKit.Add<UiController>("UiController", root);
            // Order is the in-game panel first, then the ready panel.
            ui.Panels = new PanelController[] { BuildGameUi(ui.gameObject), BuildReadyUi(ui.gameObject) };
            return root;
        }

        static SoundManager BuildSound(GameObject root)
        {
            SoundManager sound = SceneKit.Add<SoundManager>("SoundManager", root);
            SoundHelper helper = sound.Helper = sound.gameObject.AddComponent<SoundHelper>();
            // Each clip carries only a name and holds no sample data.
            helper.select = new AudioClip { name = "Select" };
            helper.bell = new AudioClip { name = "Bell" };
            helper.error = new AudioClip { name = "Error" };
            helper.hit = new AudioClip { name = "Hit" };
            helper.checkpoint = new AudioClip { name = "Checkpoint" };
            sound.MenuMusicSource = new[] { SceneKit.Add<AudioSource>("MenuMusic", sound.gameObject) };
            AudioSource gameMusic = SceneKit.Add<AudioSource>("GameMusic", sound.gameObject);
            // Game music starts silent, and MutateGameMusicSource refers to this same source.
            gameMusic.volume = 0;
            sound.GameMusicSource = new[] { gameMusic };
            sound.MutateGameMusicSource = gameMusic;
            sound.SoundSource = SceneKit.Add<AudioSource>("Sound", sound.gameObject);
            sound.BikeSource = SceneKit.Add<AudioSource>("Bike", sound.gameObject);
            // The bike source is muted from the start.
            sound.BikeSource.mute = true;
            return sound;
        }

        static GameObject[] Models(GameObject parent)
        {
            GameObject[] models = new GameObject[Ids.Length];
            for (int i = 0; i < Ids.Length; i++)
            {
                models[i] = SceneKit.Obj(Ids[i], parent, typeof(MeshRenderer));
                // Only the first model is active, which matches the single unlocked slot.
                models[i].SetActive(i == 0);
            }
            return models;
        }

        static Player BuildPlayer(GameObject prefab)
        {
            Player player = prefab.AddComponent<Player>();
            // Two sphere colliders: this solid one, and a second that is flagged as a trigger and
            // kept in player.trigger.
            prefab.AddComponent<SphereCollider>();
            player.trigger = prefab.AddComponent<SphereCollider>();
            player.trigger.isTrigger = true;
            player.Animator = prefab.AddComponent<Animator>();
            player.ParticleSystem = SceneKit.Add<ParticleSystem>("Particles", prefab);
            player.TrailRendererPrefab = SceneKit.Prefab("Trail");
            // The trail anchors sit half a unit ahead of and behind the rider along z, the
            // direction in which tiles run.
            player.TrailFrontAnchor = SceneKit.Obj("TrailFront", prefab, new Vector3(0, 0, 0.5f));
            player.TrailRearAnchor = SceneKit.Obj("TrailRear", prefab, new Vector3(0, 0, -0.5f));
            player.CharacterList = Models(prefab);
            player.materials = new[] { new Material { name = "Rider" } };
            // Four colours in order: white, yellow, orange (1, 0.5, 0) and red.
            player.StateColors = new[] { Color.white, Color.yellow, new Color(1, 0.5f, 0), Color.red };
            scarf scarf = SceneKit.Add<scarf>("Scarf", prefab);
            scarf.scarfMat = new Material { name = "Scarf" };
            scarf.speed = 0.5f;
            scarf.tiling = 2;
            SceneKit.Add<OffscreenMarker>("Marker", prefab).offset = new Vector3(0, 60, 0);
            return player;
        }

        /// <summary>
        /// A 20-unit tile: a wide ground whose top is 0.95 above its start and end points (the
        /// rider spawns one unit above an end point), a row of coins, a gate, an obstacle off the
        /// centre line and an objective.
        /// </summary>
        static Tile BuildTile(string name, float weight, float obstacleChance, float obstacleX)
        {
            // The start and end points lie 20 apart in z. The ground's centre at z=10 with length
            // 20 spans z 0 to 20, and its top at y=0 gives the 0.95 rise.
            GameObject prefab = SceneKit.Prefab(name);
            Tile tile = prefab.AddComponent<Tile>();
            tile.ShuffleWeight = weight;
            tile.ToggleObstacleChance = obstacleChance;
            tile.StartPoint = SceneKit.Obj("Start", prefab, new Vector3(0, -0.95f, 0)).transform;
            tile.EndPoint = SceneKit.Obj("End", prefab, new Vector3(0, -0.95f, 20)).transform;
            GameObject ground = SceneKit.Obj("Ground", prefab, new Vector3(0, -0.5f, 10), typeof(BoxCollider));
            // A width of 60 spans x from -30 to 30, well beyond the obstacle positions of plus or
            // minus 6.5.
            ground.transform.localScale = new Vector3(60, 1, 20);

            for (int i = 0; i < 3; i++)
            {
                // Coins lie at z 3, 4.5 and 6 and drift left by 0.1 each (x 0, -0.1, -0.2). Each
                // is a 10-point trigger.
                GameObject coin = SceneKit.Obj("Coin", prefab, new Vector3(-0.1f * i, 0.5f, 3 + 1.5f * i), typeof(SphereCollider), typeof(Coin));
                coin.GetComponent<SphereCollider>().isTrigger = true;
                coin.GetComponent<Coin>().Score = 10;
            }

            Gate gate = SceneKit.Add<Gate>("Gate", prefab);
            gate.transform.localPosition = new Vector3(0, 1, 9);
            gate.Score = 10;
            BoxCollider gateArea = gate.gameObject.AddComponent<BoxCollider>();
            // The trigger is 12 wide and centred, so it covers x from -6 to 6 at z=9. An obstacle
            // at plus or minus 6.5 with width 2 reaches 0.5 inside that span.
            gateArea.size = new Vector3(12, 2, 0.5f);
            gateArea.isTrigger = true;

            Obstacle obstacle = SceneKit.Add<Obstacle>("Obstacle", prefab);
            obstacle.transform.localPosition = new Vector3(obstacleX, 1, 15);
            obstacle.transform.localScale = new Vector3(2, 2, 2);
            obstacle.gameObject.AddComponent<BoxCollider>();
            obstacle.TextMesh = SceneKit.Add<TextMesh>("NearMiss", obstacle.gameObject);
            // A rock and a tree model. Only the rock starts active.
            obstacle.Models = new[] { SceneKit.Obj("Rock", obstacle.gameObject, typeof(MeshRenderer)), SceneKit.Obj("Tree", obstacle.gameObject, typeof(MeshRenderer)) };
            obstacle.Models[1].SetActive(false);
            tile.Obstacles = new[] { obstacle.gameObject };

            // The objective is a trigger near the far end, at z=18 and x=-2.5.
            GameObject objective = SceneKit.Obj("Objective", prefab, new Vector3(-2.5f, 0.5f, 18), typeof(SphereCollider), typeof(Objective));
            objective.GetComponent<SphereCollider>().isTrigger = true;
            return tile;
        }

        static GameUi BuildGameUi(GameObject parent)
        {
            GameUi gameUi = SceneKit.Ui("GameUi", parent).AddComponent<GameUi>();
            gameUi.Panel = UiPanel.InGame;
            gameUi.ScoreText = SceneKit.Text("ScoreText", gameUi.gameObject, "0");
            // The top text stays outside the panel, so "Best: N" shows on the ready screen too.
            gameUi.TopText = SceneKit.Text("TopText", parent);
            gameUi.ComboText = SceneKit.Text("ComboText", gameUi.gameObject);
            // The combo text starts hidden.
            gameUi.ComboText.gameObject.SetActive(false);
            gameUi.FrameAnimator = SceneKit.Ui("Frame", gameUi.gameObject).AddComponent<Animator>();
            gameUi.RetryButton = SceneKit.Button("RetryButton", gameUi.gameObject, gameUi.RetryButtonClicked);
            gameUi.SecondChanceButton = VideoButton("SecondChance", gameUi.gameObject);
            // SecondChanceVideoCompleted runs when the second-chance button reports its video
            // complete.
            gameUi.SecondChanceButton.VideoCompleteAction.AddListener(gameUi.SecondChanceVideoCompleted);
            return gameUi;
        }

        /// <summary>A VideoButton with its button and the disabled, loading and ready looks.</summary>
        static VideoButton VideoButton(string name, GameObject parent)
        {
            VideoButton video = SceneKit.Ui(name, parent).AddComponent<VideoButton>();
            // The inner button calls WatchVideo. The three state objects below are children of the
            // VideoButton.
            video.Button = SceneKit.Button(name + "Button", video.gameObject, video.WatchVideo);
            video.DisabledGO = SceneKit.Ui("Disabled", video.gameObject);
            video.LoadingGO = SceneKit.Ui("Loading", video.gameObject);
            video.ReadyGO = SceneKit.Ui("Ready", video.gameObject);
            return video;
        }

        static DownHillReadyUi BuildReadyUi(GameObject parent)
        {
            DownHillReadyUi ready = SceneKit.Ui("ReadyUi", parent).AddComponent<DownHillReadyUi>();
            ready.Panel = UiPanel.Ready;
            GameObject panel = ready.gameObject;
            // Named so Program can press them with "click TapButton" and "click OpenSettings".
            SceneKit.Button("TapButton", panel, ready.ScreenTapped);
            SceneKit.Button("OpenSettings", panel, ready.OpenSettings);

            GameObject settings = ready.SettingsPanel = SceneKit.Ui("Settings", panel);
            SceneKit.Button("CloseSettings", settings, ready.CloseSettings);
            // Both toggles run OnToggleChange and ignore the new value. SceneKit.Toggle sets isOn
            // before adding the listener, so nothing fires during the build.
            ready.ToggleToggle = SceneKit.Toggle("ToggleControl", settings, true, on => ready.OnToggleChange());
            ready.ToggleLeftRight = SceneKit.Toggle("LeftRightControl", settings, false, on => ready.OnToggleChange());
            ready.VolumeSlider = SceneKit.Slider("Volume", settings, 1, ready.OnSoundVolumeChanged);
            ready.MuteToggle = SceneKit.Toggle("Mute", settings, false, ready.SetMuted);
            // Settings are hidden only after their children exist, so the widgets stay findable
            // once "OpenSettings" shows them.
            settings.SetActive(false);

            ready.ToggleAreaInfo = SceneKit.Text("ToggleAreaInfo", panel, "Tap to switch side").gameObject;
            ready.LeftAreaInfo = SceneKit.Text("LeftAreaInfo", panel, "Left").gameObject;
            ready.RightAreaInfo = SceneKit.Text("RightAreaInfo", panel, "Right").gameObject;
            ready.LeftAreaInfo.SetActive(false);
            // Only the toggle hint stays visible, matching ToggleControl starting on.
            ready.RightAreaInfo.SetActive(false);

            // Screen pixels as world units: the frame sits at the screen centre; the content lays
            // out a padding, the slots 400 apart and another padding.
            ready.SelectedFrame = (RectTransform)SceneKit.Ui("SelectedFrame", panel).transform;
            // x=540 is the centre of the 1080-wide screen.
            ready.SelectedFrame.position = new Vector3(540, 700, 0);
            ready.SelectedFrame.offsetMin = new Vector2(340, 0);
            ScrollRect scroll = ready.CharacterScrollRect = SceneKit.Ui("Carousel", panel).AddComponent<ScrollRect>();
            scroll.transform.position = new Vector3(0, 700, 0);
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(1080, 400);
            // Horizontal scrolling only.
            scroll.vertical = false;
            scroll.content = (RectTransform)SceneKit.Ui("Content", scroll.gameObject).transform;
            // 1880 = 540 + 400 * 2 + 540: the slots at 540, 940 and 1340 can each reach the screen
            // centre at 540 with the paddings on either side.
            scroll.content.sizeDelta = new Vector2(1080 + 800, 400);
            RectTransform padding = (RectTransform)SceneKit.Ui("PaddingLeft", scroll.content.gameObject).transform;
            ready.CharacterSlots = new CharacterSlot[Ids.Length];
            for (int i = 0; i < Ids.Length; i++)
            {
                CharacterSlot slot = SceneKit.Ui("Slot" + i, scroll.content.gameObject).AddComponent<CharacterSlot>();
                slot.transform.localPosition = new Vector3(540 + 400 * i, 0, 0);
                slot.Id = Ids[i];
                // Only the first character starts unlocked.
                slot.unlocked = i == 0;
                slot.Image = SceneKit.Ui("Snapshot" + i, slot.gameObject).AddComponent<RawImage>();
                slot.VideoButton = VideoButton("Unlock" + i, slot.gameObject);
                // Each slot's unlock button reports to that slot's VideoCompleted.
                slot.VideoButton.VideoCompleteAction.AddListener(slot.VideoCompleted);
                ready.CharacterSlots[i] = slot;
            }
            // The left padding was created before the slots and the right one after them, so the
            // content's children run padding, slots, padding.
            ready.Paddings = new[] { padding, (RectTransform)SceneKit.Ui("PaddingRight", scroll.content.gameObject).transform };
            return ready;
        }
    }
}
