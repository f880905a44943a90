/*
 * A boat whose speed gets a random factor on initialisation and whose steering comes from an
 * attached EnemyBehaviour. The behaviour runs after the boat has moved.
 */
using System;
using UnityEngine;

namespace PirateHunt
{
	public class Enemy : Boat
	{
        public MeshRenderer Renderer;
	    public float MoveSpeedVariation = 0.25f;
		
		private EnemyBehaviour behaviour;

		private void OnCollisionEnter(Collision collision)
		{
			HandleCollision(collision.collider);
		}

		public override void Initialize(Planet newPlanet)
		{
			base.Initialize(newPlanet);
			// With a variation of 0.25 the factor is 0.875 + random·0.25, so the result lies
			// between 0.875 and 1.125 times the current speed.
			MoveSpeed *= 1f - MoveSpeedVariation * 0.5f + UnityEngine.Random.value * MoveSpeedVariation;
		}

		public override void UpdateObject(float dTime)
		{
			base.UpdateObject(dTime);
            if (behaviour != null)
			{
				behaviour.UpdateBehaviour(dTime);
			}
		}

		public void SetBehaviour(EnemyBehaviour newBehaviour)
		{
			behaviour = newBehaviour;
			behaviour.SetEnemy(this);
		}
	}
}
