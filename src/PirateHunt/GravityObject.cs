/*
 * Base class for everything that lives on the planet sphere. Each update pins the object to radius
 * Planet.Radius + HeightOffset around the world origin and turns its forward axis toward the
 * origin. Any collision kills it. Death spawns an optional prefab, raises Died, and then
 * unregisters and destroys the object.
 */
using System;
using UnityEngine;

namespace PirateHunt
{
    public class GravityObject : MonoBehaviour
    {
        public enum Team
		{
			None = 0,
			Neutral,
			Player,
			Enemy
		}

		public Team CurrentTeam = Team.Neutral;
        public Planet Planet;
		public GravityObject DiePrefab;
		public float HeightOffset;
		public bool IsDead;
		public event Action<GravityObject> Died;

		protected GravityObject killer;

		private void OnCollisionEnter(Collision collision)
		{
			HandleCollision(collision.collider);
		}

		public virtual void Initialize(Planet newPlanet)
		{
			Planet = newPlanet;
			Planet.RegisterObject(this);
		}

		public virtual void UpdateObject(float dTime)
		{
			Debug.DrawLine(Vector3.zero, transform.position, Color.red);
			// For example, with radius 10 and offset 0.5, a position of (0, 0, 20) becomes (0, 0,
			// 10.5).
			transform.position = transform.position.normalized * Planet.Radius + transform.position.normalized * HeightOffset;
			transform.LookAt(Vector3.zero, transform.up);
		}

		protected virtual void HandleCollision(Collider collider)
		{
			Die();
		}

        protected GravityObject GetGravityObject(Collider collider)
        {
            return collider.GetComponent<GravityObject>();
        }

		public virtual void Die(GravityObject theKiller = null)
		{
			// A second Die call, such as one from another collision before Destroy takes effect,
			// returns at once, so Died fires only once.
			if (IsDead)
			{
				return;
			}
			killer = theKiller;
			IsDead = true;

			SpawnDiePrefab();
			TriggerDied();
			
			Planet.RemoveObject(this);
			Destroy(gameObject);
		}

		protected virtual void SpawnDiePrefab()
		{
            if (ShouldSkipDiePrefab())
			{
				return;
			}
			GravityObject newDieObject = Instantiate(DiePrefab);
			newDieObject.Initialize(Planet);
			newDieObject.transform.position = transform.position;
			newDieObject.transform.rotation = transform.rotation;
		}

        protected virtual bool ShouldSkipDiePrefab()
		{
            return DiePrefab == null;
		}
		
		protected void TriggerDied()
		{
			if (Died != null)
			{
				Died(this);
			}
		}
    }
}
