/*
 * Assembles the piratehunt scene in code under one root object and returns that root. Build seeds
 * the random generator, then wires the UI panels, input, cameras, a projectile prefab, the player,
 * enemy, treasure and sea mine prefabs, the enemy factory with four behaviour configs and the
 * game, and finally hands the controllers to an AppBinder. Boat builds each boat prefab, with a
 * weapon when given a projectile, and Config builds a behaviour config tied to the enemy prefab.
 * The projectile is built before the boats because the player's and enemy's weapons take it as
 * their prefab.
 */
using PirateHunt;
using UnityEngine;
using UnityEngine.UI;
using WELTENEX;

namespace Host
{
    /// <summary>
    /// The piratehunt scene: the framework objects, PirateHuntGame with its planet and enemy factory,
    /// and the boat, treasure, sea mine, projectile and splash prefabs.
    /// </summary>
    public static class PirateHuntScene
    {
        public static GameObject Build()
        {
            // A fixed seed: the spawn points and enemy choices, and so a file of commands, play the same every run.
            Random.InitState(102);
            GameObject root = SceneKit.Root();
            // One HoldInputBehaviour instance is shared: it becomes both the input controller's
            // default behaviour and the game's InputBehaviour.
            HoldInputBehaviour hold = ScriptableObject.CreateInstance<HoldInputBehaviour>();

            GameObject ui = SceneKit.Obj("UiController", root, typeof(UiController));
            GameUi gameUi = SceneKit.Ui("GameUi", ui).AddComponent<GameUi>();
            gameUi.Panel = UiPanel.InGame;
            gameUi.ScoreText = SceneKit.Text("ScoreText", gameUi.gameObject);
            gameUi.TopText = SceneKit.Text("TopText", gameUi.gameObject);
            gameUi.ComboText = SceneKit.Text("ComboText", gameUi.gameObject);
            // Hidden at build; GameUi.SetComboText shows it again, and GameUi.UpdateElement hides
            // it once ComboDuration has run out.
            gameUi.ComboText.gameObject.SetActive(false);
            // A click calls GameUi.RetryButtonClicked, which raises RetryClicked.
            gameUi.RetryButton = SceneKit.Button("RetryButton", gameUi.gameObject, gameUi.RetryButtonClicked);
            // The second chance button is a VideoButton: a click calls WatchVideo, and its
            // VideoCompleteAction calls GameUi.SecondChanceVideoCompleted, which raises
            // SecondChanceActivated.
            Button video = SceneKit.Button("SecondChanceButton", gameUi.gameObject);
            VideoButton second = video.gameObject.AddComponent<VideoButton>();
            second.Button = video;
            second.LoadingGO = SceneKit.Ui("Loading", video.gameObject);
            second.ReadyGO = SceneKit.Ui("Ready", video.gameObject);
            second.DisabledGO = SceneKit.Ui("Disabled", video.gameObject);
            video.onClick.AddListener(second.WatchVideo);
            second.VideoCompleteAction.AddListener(gameUi.SecondChanceVideoCompleted);
            gameUi.SecondChanceButton = second;
            ReadyUi readyUi = SceneKit.Ui("ReadyUi", ui).AddComponent<ReadyUi>();
            readyUi.Panel = UiPanel.Ready;
            SceneKit.Button("TapButton", readyUi.gameObject, readyUi.ScreenTapped);
            // UiController.GetPanel finds these two panels by UiPanel id and type, and
            // UiController.Initialize initializes and closes both, so neither starts open.
            ui.GetComponent<UiController>().Panels = new PanelController[] { gameUi, readyUi };

            InputController input = SceneKit.Add<InputController>("InputController", root);
            input.Config = ScriptableObject.CreateInstance<InputControllerConfig>();
            input.DefaultBehaviour = hold;

            CameraController cameras = SceneKit.Add<CameraController>("CameraController", root);
            cameras.Camera = SceneKit.Add<Camera>("MainCamera", cameras.gameObject);
            cameras.Camera.gameObject.tag = "MainCamera";
            ThirdPersonCameraConfig follow = ScriptableObject.CreateInstance<ThirdPersonCameraConfig>();
            follow.PositionOffset = new Vector3(0f, -6f, -4f);
            follow.LookAtOffset = new Vector3(0f, 0f, 0.5f);
            cameras.defaultConfig = follow;
            DefaultCameraShake shake = ScriptableObject.CreateInstance<DefaultCameraShake>();
            // The curve falls linearly from 1 at time 0 to 0 at time 1.
            shake.Frequence = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
            shake.Axis = new Vector2(0.2f, 0.2f);
            cameras.defaultShake = shake;

            // The projectile prefab carries a splash prefab and a sphere collider of radius 0.2.
            GameObject projectile = SceneKit.Prefab("Projectile", typeof(Projectile), typeof(SphereCollider));
            Projectile shot = projectile.GetComponent<Projectile>();
            shot.SplashPrefab = SceneKit.Prefab("Splash");
            shot.MoveSpeed = 5f;
            shot.HeightOffset = 0.5f;
            shot.Gravity = 0.25f;
            projectile.GetComponent<SphereCollider>().radius = 0.2f;

            // Move speeds are player 2, enemy 1, treasure 0.5 and sea mine 1.5; only the player
            // and enemy get the projectile, so only they get a Weapon.
            Player player = Boat<Player>("Player", GravityObject.Team.Player, 2f, shot);
            Enemy enemy = Boat<Enemy>("Enemy", GravityObject.Team.Enemy, 1f, shot);
            // Weapons[0] exists here only because Boat was given a projectile; this sets the enemy
            // weapon's CoolDown to 2.
            enemy.Weapons[0].CoolDown = 2f;
            enemy.Renderer = enemy.gameObject.AddComponent<MeshRenderer>();
            enemy.Renderer.sharedMaterial = new Material();
            Treasure treasure = Boat<Treasure>("Treasure", GravityObject.Team.Neutral, 0.5f, null);
            SeaMine mine = Boat<SeaMine>("SeaMine", GravityObject.Team.Neutral, 1.5f, null);
            // Added after Boat returned, so Boat's GetComponent set the 0.75 radius on the body
            // collider, and this second collider is a trigger with Unity's default radius of 0.5.
            mine.Trigger = mine.gameObject.AddComponent<SphereCollider>();
            mine.Trigger.isTrigger = true;
            mine.DiePrefab = SceneKit.Prefab("Explosion").AddComponent<GravityObject>();

            EnemyFactory factory = SceneKit.Add<EnemyFactory>("EnemyFactory", root);
            // All four configs share the enemy prefab and differ only in colour, MoveSpeed and
            // RotationSpeed; for example, the chicken config has speed 2.5 and rotation 1.
            factory.RandomConfig = Config<RandomEnemyBehaviourConfig>(enemy, Color.red, 1.5f, 1.5f);
            factory.ChickenConfig = Config<ChickenEnemyBehaviourConfig>(enemy, Color.yellow, 2.5f, 1f);
            factory.HunterConfig = Config<HunterEnemyBehaviourConfig>(enemy, Color.magenta, 1.8f, 1.5f);
            factory.BomberConfig = Config<BomberEnemyBehaviourConfig>(enemy, Color.black, 2.2f, 1f);

            PirateHuntGame game = SceneKit.Add<PirateHuntGame>("PirateHuntGame", root);
            game.Planet = SceneKit.Add<Planet>("Planet", root);
            game.Planet.Radius = 20f;
            game.PlayerPrefab = player;
            game.TreasurePrefab = treasure;
            game.SeaMinePrefab = mine;
            game.InputBehaviour = hold;
            game.EnemyFactory = factory;

            // App is added to the binder's own object and pointed back at it;
            // AdsController.Initialize later passes the GameId set below to
            // Advertisement.Initialize.
            AppBinder binder = SceneKit.Add<AppBinder>("App", root);
            binder.gameObject.AddComponent<App>().AppBinder = binder;
            binder._UiController = ui.GetComponent<UiController>();
            binder._InputController = input;
            binder._CameraController = cameras;
            binder._SuspendResumeController = SceneKit.Add<SuspendResumeController>("SuspendResumeController", root);
            binder._AdsController = SceneKit.Add<AdsController>("AdsController", root);
            binder._AdsController.GameId = "piratehunt";
            binder._GameController = game;
            return root;
        }

        /// <summary>A boat prefab with a body collider and, given a projectile, a Weapon with its range trigger and spawn point.</summary>
        static T Boat<T>(string name, GravityObject.Team team, float speed, Projectile projectile) where T : Boat
        {
            // At this point the prefab's only SphereCollider is the body collider, so the 0.75
            // radius set through GetComponent lands on it.
            T boat = SceneKit.Prefab(name, typeof(SphereCollider)).AddComponent<T>();
            boat.CurrentTeam = team;
            boat.MoveSpeed = speed;
            boat.RotationSpeed = 2f;
            boat.GetComponent<SphereCollider>().radius = 0.75f;
            if (projectile != null)
            {
                // The weapon lives on a child object whose trigger sphere of radius 4 is separate
                // from the boat's body collider.
                Weapon weapon = SceneKit.Obj("Weapon", boat.gameObject, typeof(Weapon), typeof(SphereCollider)).GetComponent<Weapon>();
                weapon.GetComponent<SphereCollider>().isTrigger = true;
                weapon.GetComponent<SphereCollider>().radius = 4f;
                weapon.ProjectilePrefab = projectile;
                // Ahead of the bow, turned so that the shot's flight direction (its -up) is the boat's heading.
                weapon.SpawnPoint = SceneKit.Obj("SpawnPoint", weapon.gameObject, new Vector3(0f, 1.2f, 0f)).transform;
                weapon.SpawnPoint.localRotation = Quaternion.Euler(0f, 0f, 180f);
                // Without a projectile, Weapons is left unset, as it is for the treasure and the
                // sea mine.
                boat.Weapons = new[] { weapon };
            }
            return boat;
        }

        static T Config<T>(Enemy prefab, Color color, float speed, float rotation) where T : EnemyBehaviourConfig
        {
            // Each call creates a new config instance, so the factory's four configs share no
            // state beyond the enemy prefab they reference.
            T config = ScriptableObject.CreateInstance<T>();
            config.Prefab = prefab;
            config.PirateColor = color;
            config.MoveSpeed = speed;
            config.RotationSpeed = rotation;
            return config;
        }
    }
}
