/*
 * Spawns enemies from config assets, one per kind. Each public method instantiates that config's
 * prefab at a position, registers it with the stored planet and attaches a new behaviour built
 * from the same config. SetPlanet must run first, because CreateInstance passes the planet to
 * Initialize, which registers the enemy on it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace PirateHunt
{
	public class EnemyFactory : MonoBehaviour
	{
		public RandomEnemyBehaviourConfig RandomConfig;
		public ChickenEnemyBehaviourConfig ChickenConfig;
		public BomberEnemyBehaviourConfig BomberConfig;
		public HunterEnemyBehaviourConfig HunterConfig;
		private Planet planet;

		public void SetPlanet(Planet aPlanet)
		{
			planet = aPlanet;
		}
		
		public Enemy CreateRandomEnemy(Vector3 position)
		{
			Enemy res = CreateInstance(RandomConfig.Prefab, position);
			// Each enemy gets its own behaviour object, because a behaviour stores a single Enemy
			// reference and its own timer.
			res.SetBehaviour(new RandomEnemyBehaviour(RandomConfig));
			return res;
		}

        public Enemy CreateChickenEnemy(Vector3 position)
		{
			Enemy res = CreateInstance(ChickenConfig.Prefab, position);
			res.SetBehaviour(new ChickenEnemyBehaviour(ChickenConfig));
			return res;
		}

        public Enemy CreateHunterEnemy(Vector3 position)
		{
			Enemy res = CreateInstance(HunterConfig.Prefab, position);
			res.SetBehaviour(new HunterEnemyBehaviour(HunterConfig));
			return res;
		}

        public Enemy CreateBomberEnemy(Vector3 position)
		{
			Enemy res = CreateInstance(BomberConfig.Prefab, position);
			res.SetBehaviour(new BomberEnemyBehaviour(BomberConfig));
			return res;
		}

		private Enemy CreateInstance(Enemy prefab, Vector3 position)
		{
			Enemy newEnemy = Instantiate(prefab);
			newEnemy.transform.position = position;
			newEnemy.Initialize(planet);
			return newEnemy;
		}
	}
}
