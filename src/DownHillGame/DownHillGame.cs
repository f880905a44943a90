/*
 * Runs the downhill game: it builds a chain of tiles end to end, spawns the player on them, and
 * each frame kills the player past the screen edges, recycles tiles behind the player and shows
 * the score. The count of tiles created drives stages, which raise music pitch and the score
 * multiplier. Tap input steers the player in toggle or direct mode, and death stops the run,
 * records the highscore and offers a second chance that carries the score over.
 */
using System.Collections.Generic;
using UnityEngine;
using WELTENEX;

namespace DownHillGame
{
    public class DownHillGame : DefaultGameController
    {
        /// <summary>
        /// Assigned in both Awake and Initialize; other components such as Coin reach the game's
        /// SoundManager through it.
        /// </summary>
        public static DownHillGame Instance;

        public Player PlayerPrefab;
        public Tile[] TilePrefabs;
        public TapInputBehaviour InputBehaviour;
        public CharacterRenderer CharacterRenderer;
        public SoundManager SoundManager;

        public bool ToggleControls = true;

        /// <summary>
        /// Tiles per stage; it is the divisor in GetCurrentStage, so 0 throws
        /// DivideByZeroException.
        /// </summary>
        public int stageTileCount = 5;

        public float stageScoreMultiplier = 0.1f;

        private GameServicesController GameServices;

        private List<Tile> tiles = new List<Tile>();

        private Player player;

        private float minMaxPlayerXPosition;

        /// <summary>
        /// Sum of all ShuffleWeight values, the upper bound of the weighted random pick in
        /// GetNextTile.
        /// </summary>
        private float maxTileShuffleValue = 1;

        /// <summary>
        /// While true, UpdateController slows time by 0.5 percent each frame; from the 0.5 set at
        /// death, 60 frames give about 0.37.
        /// </summary>
        private bool justDied = false;

        /// <summary>
        /// Counts tiles created while running; reset to 0 on death, so a second chance also
        /// restarts at stage 1.
        /// </summary>
        private int tileCounter = 0;

        private void Awake()
        {
            Instance = this;
        }

        public override void Initialize()
        {
            Instance = this;
            base.Initialize();

            // Reset before summing so another Initialize call does not add the weights twice.
            maxTileShuffleValue = 0;
            foreach (var tile in TilePrefabs)
            {
                maxTileShuffleValue += tile.ShuffleWeight;
            }


            GameServicesController.Login(null);

            SoundManager.Initialize();

            InputBehaviour.Tap += OnTap;
            InputBehaviour.LongTap += OnLongTap;
        }

        public override void UpdateController(float dTime)
        {
            // Pressing R sets the prefs keys CH_FireFighter and CH_Punk to null, whether or not a
            // run is active.
            if (Input.GetKeyDown(KeyCode.R))
            {
                AppBinder.Prefs.Set<string>("CH_FireFighter", null);
                AppBinder.Prefs.Set<string>("CH_Punk", null);
            }

            // Placed before the isRunning check so the slowdown keeps going after death.
            if (justDied)
            {
                Time.timeScale *= 0.995f;
            }

            if (!isRunning) return;

            base.UpdateController(dTime);

            Vector3 screenPos = AppBinder.Camera.Camera.WorldToScreenPoint(player.transform.position);

            // Casts rays from the left (x 0) and right (Screen.width) screen edges at the player's
            // screen height and uses the x of each hit point as a bound.
            screenPos.x = 0;
            Ray testRay = AppBinder.Camera.Camera.ScreenPointToRay(screenPos);
            RaycastHit hit;
            float left = 0;
            if (Physics.Raycast(testRay, out hit))
            {
                // The 2-unit margin lets the player go 2 units past the screen edge before dying; if
                // a ray misses, that bound stays 0.
                left = hit.point.x + 2;
            }

            screenPos.x = Screen.width;
            testRay = AppBinder.Camera.Camera.ScreenPointToRay(screenPos);

            float right = 0;
            if (Physics.Raycast(testRay, out hit))
            {
                right = hit.point.x - 2;
            }

            var playerSphereTransform = player.transform;

            // Crossing either bound kills the player and ends the frame before UpdatePlayer, tile
            // recycling and the score update.
            if (playerSphereTransform.position.x > left || playerSphereTransform.position.x < right)
            {
                player.Die();
                return;
            }

            player.UpdatePlayer(dTime);

            // Once the player passes the start of the second-to-last tile, the oldest tile is
            // destroyed and one is appended, keeping the five tiles LoadGame creates.
            if (playerSphereTransform.position.z > tiles[tiles.Count - 2].StartPoint.position.z)
            {
                Destroy(tiles[0].gameObject);
                tiles.RemoveAt(0);
                CreateNextTile();
            }



            gameUi.SetScore(player.Score);
        }

        public override void StartGame()
        {
            Time.timeScale = 1f;
            justDied = false;
            // With no player yet, the call only loads and readies the game; a later call starts
            // the run.
            if (player == null)
            {
                LoadGame();
                SetReady();
            }
            else
            {
                player.StartPlayer();
                StartGameSound();
                if (!ToggleControls)
                {
                    // Direct mode takes the starting direction from the pointer: true when it is
                    // on the left half of the screen.
                    player.SetDirection(Input.mousePosition.x < (Screen.width * 0.5f));
                }
                base.StartGame();
            }
        }

        protected override void LoadGame()
        {
            base.LoadGame();
            justDied = false;
            if (player != null)
            {
                Destroy(player.gameObject);
            }

            for (int i = 0; i < tiles.Count; ++i)
            {
                Destroy(tiles[i].gameObject);
            }

            tiles.Clear();

            // While isRunning is false, these five tiles are all TilePrefabs[0] and leave
            // tileCounter unchanged; CreatePlayer then needs them, as it places the player on
            // tiles[1].
            CreateNextTile();
            CreateNextTile();
            CreateNextTile();
            CreateNextTile();
            CreateNextTile();

            CreatePlayer();

            Time.timeScale = 1f;

            SoundManager.PlaySound(SoundHelper.Select);


            gameUi.SetTopText("Best: " + highscore.BestScore);
        }

        private void OnLongTap(bool isLeft)
        {
            if (ToggleControls)
            {
                player.ToggleDirection(true);
            }
            else
            {
                player.SetDirection(isLeft, true);
            }
        }

        private void OnTap(bool isLeft)
        {
            if (ToggleControls)
            {
                player.ToggleDirection();
            }
            else
            {
                player.SetDirection(isLeft);
            }
        }

        private void PlayerDieCallback()
        {
            // Ignores calls once the run has stopped, so a death is processed once.
            if (!isRunning) return;

            SoundManager.SetGameMusicPitch(0.8f);
            SoundManager.SetPlayerMoving(false);
            SoundManager.PlaySound(SoundHelper.Hit);

            gameUi.StartFrameEffect();
            AppBinder.Camera.defaultShake.Shake(10, 0.3f);

            highscore.AddScore(player.Score);

            gameUi.SetRetryButtonVisible(true);
            gameUi.SetSecondChanceButtonVisible(!isSecondChance);
            gameUi.SetTopText("Best: " + highscore.BestScore);

            Time.timeScale = 0.5f;

            isRunning = false;


            justDied = true;

            tileCounter = 0;

            if (GameServicesController.isLoggedIn)
            {
                Debug.Log("PlayerDied");
                // Only when logged in, the last score is reported to the leaderboard with id
                // Default.
                GameServicesController.SendHighscore("Default", highscore.LastScore, (bool success) =>
                {
                    Debug.Log("ReportScore: " + success);
                });
            }
        }

        public void SetToggleControls(bool toggle)
        {
            ToggleControls = toggle;
            SoundManager.PlaySound(SoundHelper.Select);
        }

        protected override void HandleSecondChance()
        {
            base.HandleSecondChance();

            justDied = false;
            // Passing the old player copies its score onto the new one; Unity's Destroy takes
            // effect at frame end, so the old Score is still readable inside CreatePlayer.
            CreatePlayer(player);

            Time.timeScale = 1;
        }

        protected override void StartSecondChance()
        {
            base.StartSecondChance();

            // Toggle mode restarts with direction false; direct mode reads the pointer as
            // StartGame does.
            if (ToggleControls)
            {
                player.SetDirection(false);
            }

            if (!ToggleControls)
            {
                player.SetDirection(Input.mousePosition.x < (Screen.width * 0.5f));
            }


            StartGameSound();
        }

        private void StartGameSound()
        {
            SoundManager.PlaySound(SoundHelper.Bell);
            SoundManager.SetPlayerMoving(true);

            SoundManager.PlayGameMusic();
            // Music pitch equals the score multiplier, for example 1.1 at stage 1 with the default
            // 0.1.
            SoundManager.SetGameMusicPitch(GetCurrentScoreMultipliser());
        }

        private void CreatePlayer(Player oldPlayer = null)
        {
            if (player != null)
            {
                Destroy(player.gameObject);
            }

            player = Instantiate(PlayerPrefab);
            // Spawns one unit above the end point of the second tile.
            player.transform.position = tiles[1].EndPoint.position + new Vector3(0, 1, 0);

            player.Init(PlayerDieCallback);

            player.SetState(0);

            if (oldPlayer != null)
            {
                player.AddScore(oldPlayer.Score, false);
            }

            AppBinder.Camera.defaultConfig.SetTargetTransform(player.transform);
        }

        private void CreateNextTile()
        {
            if (isRunning)
            {
                // Comparing the stage before and after counting the tile detects a stage change;
                // with stageTileCount 5, tileCounter going from 4 to 5 moves stage 1 to 2 and
                // shows Stage 2.
                var oldStage = GetCurrentStage();
                tileCounter++;
                var newStage = GetCurrentStage();
                if (oldStage < newStage)
                {
                    SoundManager.SetGameMusicPitch(Mathf.Min(2, GetCurrentScoreMultipliser()));
                    SoundManager.PlaySound(SoundHelper.Checkpoint);

                    gameUi.SetComboText("Stage " + newStage, 5);
                }
            }

            var tile = Instantiate(GetNextTile());

            Vector3 startPoint = Vector3.zero;
            if (tiles.Count > 0)
            {
                startPoint = tiles[tiles.Count - 1].EndPoint.position;
            }

            // Shifts the tile so its StartPoint meets the previous tile's EndPoint, or the origin
            // for the first tile.
            var moveDiff = startPoint - tile.StartPoint.position;
            tile.transform.position += moveDiff;

            tiles.Add(tile);
        }

        private Tile GetNextTile()
        {
            if (!isRunning)
            {
                return TilePrefabs[0];
            }

            // Weighted pick over cumulative weights: with weights 1 and 3 (total 4), rnd 2.5
            // passes 1 and stops at 4, choosing the second prefab.
            var rnd = Random.value * maxTileShuffleValue;

            var val = 0f;
            for (int i = 0; i < TilePrefabs.Length; i++)
            {
                val += TilePrefabs[i].ShuffleWeight;
                if (rnd <= val)
                {
                    return TilePrefabs[i];
                }
            }

            return TilePrefabs[0];
        }

        public float GetCurrentScoreMultipliser()
        {
            // Stage 3 with stageScoreMultiplier 0.1 gives 1 + 3 * 0.1 = 1.3.
            return 1 + GetCurrentStage() * stageScoreMultiplier;
        }

        public int GetCurrentStage()
        {
            // Integer division: tileCounter 12 with stageTileCount 5 gives 1 + 2 = 3.
            return 1 + tileCounter / stageTileCount;
        }

        public void SetPlayerCharacter(string Id)
        {
            // The live player changes only for a different skin; the prefab is always updated so
            // players created later use Id.
            if (player != null && Id != player.SkinId)
            {
                player.SetPlayerCharacter(Id);
                SoundManager.PlaySound(SoundHelper.Select);
            }

            PlayerPrefab.SetPlayerCharacter(Id);
        }
    }
}
