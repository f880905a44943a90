/*
 * Checks PirateHunt, whose objects are expected at distance 20 from the origin, the surface of the
 * planet. End-to-end tests play the seeded scene in a host process and read the printed positions
 * and screen text. Rule tests build the scene in-process and spawn prefab clones by hand to check
 * deaths, weapons, mines and enemy steering. Scene stores the built game in a static field that
 * Spawn and the rule tests read, so each rule test calls Scene first.
 */
using System.Linq;
using Host;
using PirateHunt;
using UnityEngine;
using WELTENEX;
using Xunit;

namespace Tests
{
    /// <summary>PirateHunt's jobs, played through host/ (the scene's random draws are seeded, so each run plays the same).</summary>
    public class PirateHuntTests
    {
        /// <summary>
        /// Two frames to set up, then the tap that starts play.
        /// </summary>
        const string Start = "frames 2;click TapButton;";

        /// <summary>The world positions `where NAME` printed, in order.</summary>
        static Vector3[] At(string output, string name)
        {
            return HostRun.Where(output, name).Select(p => p[0]).ToArray();
        }

        internal static readonly string[] Kinds = { "Chicken", "Hunter", "Bomber", "Random" };

        /// <summary>
        /// One `where` per enemy kind, using the component names that include the namespace.
        /// </summary>
        static string WhereEnemies() => string.Concat(Kinds.Select(k => "where PirateHunt." + k + "EnemyBehaviour;"));

        [Fact]
        public void P1_The_planet_is_populated_and_a_tap_starts()
        {
            string o = HostRun.Play("piratehunt", "frames 2;screen;where Player(Clone);" + WhereEnemies()
                + "where SeaMine(Clone);where Treasure(Clone);click TapButton;frames 1;screen");
            foreach (string name in new[] { "Player(Clone)", "SeaMine(Clone)", "Treasure(Clone)" }.Concat(Kinds.Select(k => "PirateHunt." + k + "EnemyBehaviour")))
            {
                // Exactly one of each thing is printed, and each lies 20 units from the origin,
                // checked to one decimal.
                Assert.Equal(20f, At(o, name).Single().magnitude, 1);
            }
            // The first listing ends with TapButton, directly before the next command's echo.
            Assert.Contains("button TapButton\n> where", o);
            Assert.Contains("text ScoreText: 0\ntext TopText: Best: 0", o);
        }

        [Fact]
        public void P2_Holding_a_screen_half_turns_the_player_and_the_camera_follows()
        {
            string o = HostRun.Play("piratehunt", Start + "frames 30;where Player(Clone);frames 30;where Player(Clone);"
                + "down 0 100 960;frames 45;where Player(Clone);up 0;frames 30;where Player(Clone);"
                + "down 0 1000 960;frames 45;where Player(Clone);where MainCamera");
            Vector3[] p = At(o, "Player(Clone)");
            Assert.All(p, v => Assert.Equal(20f, v.magnitude, 1));
            // Between the first two samples, 30 frames apart, the player covers 1 unit.
            Assert.Equal(1f, (p[1] - p[0]).magnitude, 1);
            // Crossing two successive moves and dotting with the position, which is the surface
            // normal here, gives the sign of the turn. Holding the left half and then the right
            // half must turn opposite ways, so the product is negative.
            float left = Vector3.Dot(Vector3.Cross(p[1] - p[0], p[2] - p[1]), p[1]);
            float right = Vector3.Dot(Vector3.Cross(p[3] - p[2], p[4] - p[3]), p[3]);
            Assert.True(left * right < -1f, left + " " + right);
            // The camera stays about √52 ≈ 7.2 units from the player, checked to whole units.
            Assert.Equal(Mathf.Sqrt(52f), (At(o, "MainCamera")[0] - p[4]).magnitude, 0);
        }

        [Fact]
        public void P3_Enemies_sail_at_their_config_speeds()
        {
            string o = HostRun.Play("piratehunt", Start + "frames 60;" + WhereEnemies() + "frames 60;" + WhereEnemies());
            // Where's pattern is not anchored, so the kind name without its namespace still
            // matches the printed name.
            float[] moved = Kinds.Select(k => At(o, k + "EnemyBehaviour")).Select(v => (v[1] - v[0]).magnitude).ToArray();
            // The chicken sails straight; the others turn, so they cover less than their speed in a straight line.
            Assert.Equal(2.5f, moved[0], 1);
            Assert.InRange(moved[1], 1.2f, 1.8f);
            Assert.InRange(moved[2], 1.8f, 2.2f);
            Assert.InRange(moved[3], 1f, 1.5f);
        }

        [Fact]
        public void P4_Shots_fly_and_splash()
        {
            string o = HostRun.Play("piratehunt", Start + "down 0 100 960;frames 120;up 0;frames 540;where Projectile(Clone);where Splash(Clone)");
            // One projectile is printed, and the splash lands on the surface at distance 20.
            Assert.Single(At(o, "Projectile(Clone)"));
            Assert.Equal(20f, At(o, "Splash(Clone)").Single().magnitude, 0);
        }

        [Fact]
        public void P5_A_sea_mine_dies_on_contact_and_explodes()
        {
            string o = HostRun.Play("piratehunt", Start + "frames 420;where Explosion(Clone);frames 60;where Explosion(Clone)");
            // Of the two `where` calls, 60 frames apart, only one finds an explosion.
            Assert.Single(At(o, "Explosion(Clone)"));
        }

        [Fact]
        public void P6_Touching_a_treasure_scores()
        {
            string o = HostRun.Play("piratehunt", Start + "frames 780;screen;frames 120;screen");
            // Splitting on the second wait's echo separates the two screens: the score is 0 before
            // it and 1 after it.
            Assert.Contains("text ScoreText: 0", o.Split("> frames 120")[0]);
            Assert.Contains("text ScoreText: 1", o.Split("> frames 120")[1]);
        }

        [Fact]
        public void P7_A_collision_kills_the_player_and_shows_retry_second_chance_and_the_best()
        {
            string output = HostRun.Play("piratehunt", Start + "frames 2400;screen");
            Assert.Contains("button RetryButton\nbutton SecondChanceButton\n", output);
            Assert.Contains("text TopText: Best: 1", output);
        }
    }

    /// <summary>PirateHunt's rules, in-process on the scene's own prefabs.</summary>
    [Collection("Engine")]
    public class PirateHuntRuleTests
    {
        /// <summary>
        /// Set by Scene and read by Spawn and the rule tests.
        /// </summary>
        static PirateHuntGame game;

        /// <summary>Builds the scene without activating it; its prefabs and game are used as they are.</summary>
        static GameObject Scene()
        {
            EngineLoop.Reset();
            App.Instance = null;
            // The built scene gets no prior App instance and a new, empty data folder.
            Application.persistentDataPath = HostRun.NewDataPath();
            GameObject root = PirateHuntScene.Build();
            // Takes the first direct child of the root that carries a PirateHuntGame.
            game = Enumerable.Range(0, root.transform.childCount).Select(i => root.transform.GetChild(i).GetComponent<PirateHuntGame>()).First(g => g != null);
            return root;
        }

        /// <summary>A clone on the planet, turned to the surface as the planet update does.</summary>
        static T Spawn<T>(T prefab, float x, float y, float z) where T : GravityObject
        {
            T o = Object.Instantiate(prefab);
            o.transform.position = new Vector3(x, y, z);
            o.Initialize(game.Planet);
            // A zero-time update turns the clone to the surface without moving it.
            o.UpdateObject(0f);
            return o;
        }

        static int Count(string name) => Object.FindObjectsOfType<GravityObject>().Count(g => g.name == name);

        [Fact]
        public void The_game_keeps_its_numbers_as_things_die_and_each_dies_once()
        {
            Scene().SetActive(true);
            EngineLoop.RunFrame(0.1f);
            // The scene starts with one enemy each of the first three kinds and three of the
            // random kind.
            Assert.Equal(new[] { 1, 1, 1, 3 }, PirateHuntTests.Kinds.Select(k => Count("PirateHunt." + k + "EnemyBehaviour")));
            Assert.Equal(new[] { 1, 3, 3 }, new[] { "Player(Clone)", "SeaMine(Clone)", "Treasure(Clone)" }.Select(Count));
            int deaths = 0;
            Enemy chicken = Object.FindObjectsOfType<Enemy>().Single(e => e.name.Contains("Chicken"));
            chicken.Died += g => deaths++;
            chicken.Die();
            // The second Die raises no second Died event, so deaths stays at 1.
            chicken.Die();
            Object.FindObjectsOfType<Treasure>()[0].Die();
            Object.FindObjectsOfType<SeaMine>()[0].Die();
            EngineLoop.RunFrame(0.1f);
            Assert.Equal(1, deaths);
            Assert.Equal(0, Count("PirateHunt.ChickenEnemyBehaviour"));
            // With the chicken gone the total stays at six enemies, and mines and treasures return
            // to three each; the dead mine leaves one explosion.
            Assert.Equal(6, Object.FindObjectsOfType<Enemy>().Length);
            Assert.Equal(new[] { 3, 3, 1 }, new[] { "SeaMine(Clone)", "Treasure(Clone)", "Explosion(Clone)" }.Select(Count));
        }

        [Fact]
        public void Weapons_and_mines_go_for_solid_foes_only_once_per_cooldown_and_a_hit_kills()
        {
            Scene();
            Enemy hunter = game.EnemyFactory.HunterConfig.Prefab;
            Player player = Spawn(game.PlayerPrefab, 20, 0, 0);
            Spawn(game.PlayerPrefab, 20, -3, 0);
            Treasure treasure = Spawn(game.TreasurePrefab, 20, 0, -3);
            // Only its weapon's range trigger reaches the player's range.
            Enemy enemy = Spawn(hunter, 20, 0, 6);
            SeaMine mine = Spawn(game.SeaMinePrefab, 0, 0, 20);
            Spawn(game.TreasurePrefab, 3, 0, 20);
            EngineLoop.RunFrame(0.1f);
            // In range are only a second player and treasures, so nothing fires and the mine stays
            // put to within 0.001.
            player.Weapons[0].UpdateWeapon(1f);
            mine.UpdateObject(1f);
            Assert.Empty(Object.FindObjectsOfType<Projectile>());
            Assert.Equal(0f, (mine.transform.position - new Vector3(0, 0, 20)).magnitude, 3);

            // Moving the enemy 3 units from the player brings it into the weapon's reach; prey is
            // spawned near the mine.
            enemy.transform.position = new Vector3(20, 0, 3);
            Enemy prey = Spawn(hunter, 0, 3.5f, 20);
            prey.transform.position = new Vector3(0, 3.5f, 20);
            EngineLoop.RunFrame(0.1f);
            player.Weapons[0].UpdateWeapon(1f);
            // Two updates of 1 s and 0.5 s yield a single projectile, aimed at the enemy.
            player.Weapons[0].UpdateWeapon(0.5f);
            mine.UpdateObject(1f);
            Projectile shot = Assert.Single(Object.FindObjectsOfType<Projectile>());
            Assert.Same(enemy, shot.Target);
            // Half way into its range the mine drifts at half its speed.
            Assert.Equal(2.75f, (prey.transform.position - mine.transform.position).magnitude, 2);

            int deaths = 0;
            enemy.Died += g => deaths++;
            // With the shot and the treasure on the enemy and prey on the mine, one frame resolves
            // every contact.
            shot.transform.position = treasure.transform.position = enemy.transform.position;
            prey.transform.position = mine.transform.position;
            EngineLoop.RunFrame(0.1f);
            Assert.Equal(1, deaths);
            // Everything placed in contact dies, while the player survives.
            Assert.True(shot.IsDead && treasure.IsDead && mine.IsDead && prey.IsDead && !player.IsDead);
        }

        [Fact]
        public void Enemies_take_colour_and_speeds_from_their_config_and_steer_by_behaviour()
        {
            Scene();
            EnemyFactory factory = game.EnemyFactory;
            factory.SetPlanet(game.Planet);
            PirateHuntGame.Instance = game;
            game.Player = Spawn(game.PlayerPrefab, 0, 0, -20);
            var spot = new Vector3(10, 0, 10);
            Enemy hunter = factory.CreateHunterEnemy(spot);
            Enemy chicken = factory.CreateChickenEnemy(spot);
            Enemy random = factory.CreateRandomEnemy(spot);
            // Turn is preset to 1 so the chicken's update can be seen resetting it to 0.
            chicken.Turn = 1f;
            hunter.UpdateObject(0f);
            chicken.UpdateObject(0f);
            Enemy bomber = factory.CreateBomberEnemy(new Vector3(-10, 0, 10));
            bomber.UpdateObject(0f);
            // The player lies to the left (-1) of the hunter and to the right (1) of the bomber,
            // each side mostly along z.
            Assert.Equal(new[] { -1f, 0f, 1f }, new[] { hunter.Turn, chicken.Turn, bomber.Turn });
            var pairs = new (Enemy e, EnemyBehaviourConfig c)[] { (hunter, factory.HunterConfig), (chicken, factory.ChickenConfig),
                (random, factory.RandomConfig), (bomber, factory.BomberConfig) };
            foreach ((Enemy e, EnemyBehaviourConfig c) in pairs)
            {
                // Each enemy's colour, move speed and rotation speed must equal its config's,
                // compared as one tuple.
                Assert.Equal((c.PirateColor, c.MoveSpeed, c.RotationSpeed), (e.Renderer.material.color, e.MoveSpeed, e.RotationSpeed));
            }
        }
    }
}
