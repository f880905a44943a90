/*
 * Runs a round: builds the player plus fixed starting sets of enemies, sea mines and treasures,
 * then advances the planet each frame while running. The Died handlers replace every enemy, mine
 * and treasure that dies. The player's death ends the round and records the score.
 */
using System;
using UnityEngine;
using WELTENEX;

namespace PirateHunt
{
	public class PirateHuntGame : DefaultGameController
	{
		public static PirateHuntGame Instance;
		public Planet Planet;
		public Player PlayerPrefab;
		public Treasure TreasurePrefab;
		public SeaMine SeaMinePrefab;
		public HoldInputBehaviour InputBehaviour;
		public EnemyFactory EnemyFactory;
		public Player Player;

		public override void StartGame()
		{
			// Set before LoadGame, because behaviours read Instance.Player in SetEnemy.
			Instance = this;
			// A null Player means no world has been built yet, so it is loaded here; otherwise the
			// base controller's StartGame runs instead.
			if (Player == null)
			{
				LoadGame();
				SetReady();
			}
			else
			{
				base.StartGame();
			}
		}
		
		public override void UpdateController (float dTime)
		{
			// Once PlayerDied clears isRunning, the planet and everything on it stop updating.
			if (!isRunning)
			{
				return;
			}
			base.UpdateController (dTime);
			Planet.UpdatePlanet(dTime);
		}

		protected override void LoadGame()
		{
			base.LoadGame();
			Planet.Clear();

			// The factory needs the planet before any enemy exists. The player comes first because
			// enemy behaviours cache Instance.Player in SetEnemy.
			EnemyFactory.SetPlanet(Planet);
			CreatePlayer();
			CreateChickenEnemy ();
 			CreateHunterEnemy ();
 			CreateBomberEnemy ();
			CreateRandomEnemy();
			CreateRandomEnemy();
			CreateRandomEnemy();
			CreateSeaMine();
			CreateSeaMine();
			CreateSeaMine();
			CreateTreasure();
			CreateTreasure();
			CreateTreasure();

            gameUi.SetScore(Player.Score);
            gameUi.SetTopText("Best: " + highscore.BestScore);
		}

		private void CreatePlayer()
		{
			Player = Instantiate(PlayerPrefab);
			Player.transform.position = GetSpawnPosition();
			Player.Initialize(Planet);
			Player.SetInput(InputBehaviour);
			Player.Died += PlayerDied;
            Player.Scored += PlayerScored;
			AppBinder.Camera.defaultConfig.SetTargetTransform(Player.transform);
		}

		private void PlayerDied(GravityObject gravityObject)
		{
            gameUi.SetRetryButtonVisible(true);
			gameUi.SetSecondChanceButtonVisible(!isSecondChance);
			highscore.AddScore(Player.Score);
			gameUi.SetTopText("Best: " + highscore.BestScore);
            isRunning = false;
		}

        private void PlayerScored()
        {
            gameUi.SetScore(Player.Score);
        }
		
		private void CreateBomberEnemy()
		{
			Enemy newEnemy = EnemyFactory.CreateBomberEnemy(GetSpawnPosition());
			newEnemy.Died += EnemyDied;
		}

        private void CreateChickenEnemy()
		{
			Enemy newEnemy = EnemyFactory.CreateChickenEnemy(GetSpawnPosition());
			newEnemy.Died += EnemyDied;
		}

        private void CreateHunterEnemy()
		{
			Enemy newEnemy = EnemyFactory.CreateHunterEnemy(GetSpawnPosition());
			newEnemy.Died += EnemyDied;
		}

		private void CreateRandomEnemy()
		{
			Enemy newEnemy = EnemyFactory.CreateRandomEnemy(GetSpawnPosition());
			newEnemy.Died += EnemyDied;
		}

		private void EnemyDied(GravityObject gravityObject)
		{
			// Replacement odds are about 50% hunter, 30% bomber and 20% random enemy. Chickens are
			// never respawned, and each death adds exactly one enemy.
			float random = UnityEngine.Random.value;

			if (random < 0.5f)
			{
				CreateHunterEnemy();
			}
			else if (random < 0.8f)
			{
				CreateBomberEnemy();
			}
			else
			{
				CreateRandomEnemy();
			}
		}

		private void CreateTreasure()
		{
			Treasure newTreasure = Instantiate(TreasurePrefab);
			newTreasure.transform.position = GetSpawnPosition();
			newTreasure.Initialize(Planet);
			newTreasure.Died += TreasureDied;
		}

		private void TreasureDied(GravityObject gravityObject)
		{
			CreateTreasure();
		}

		private void CreateSeaMine()
		{
			SeaMine newSeeMine = Instantiate(SeaMinePrefab);
			newSeeMine.transform.position = GetSpawnPosition();
			newSeeMine.Initialize(Planet);
			newSeeMine.Died += SeaMineDied;
		}

		private void SeaMineDied(GravityObject gravityObject)
		{
			CreateSeaMine();
		}
		
		private Vector3 GetSpawnPosition()
		{
			Vector3 res;
			res = new Vector3();
			// Each axis is sampled in [-0.5, 0.5] and the vector is scaled onto the sphere. For
			// example, (0.3, 0, -0.4) has length 0.5, so with radius 10 it lands at (6, 0, -8).
			res.x = UnityEngine.Random.value - 0.5f;
			res.y = UnityEngine.Random.value - 0.5f;
			res.z = UnityEngine.Random.value - 0.5f;
			return res.normalized * Planet.Radius;
		}
	}
}
