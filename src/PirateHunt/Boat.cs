/*
 * A boat that rides the planet sphere, drives forward along its local up axis each update, steers
 * by its Turn value and ticks every mounted weapon. Initialize hands this boat to each weapon
 * before any update uses them. UpdateObject first snaps the boat back onto the sphere, then moves
 * it, then updates the weapons.
 */
using UnityEngine;

namespace PirateHunt
{
	public class Boat : GravityObject
	{
		public Weapon[] Weapons;
		public float MoveSpeed = 1f;		// Changes after configuration, don't use it directly
		public float RotationSpeed = 1f;	// Changes after configuration, don't use it directly
		public float Turn;

		private void OnCollisionEnter(Collision collision)
		{
			HandleCollision(collision.collider);
		}

		public override void Initialize(Planet newPlanet)
		{
			base.Initialize(newPlanet);
			for (int i = 0; i < Weapons.Length; i++)
			{
				Weapons[i].Initialize(this);
			}
		}
		
		public override void UpdateObject(float dTime)
		{
			base.UpdateObject(dTime);
			Move(dTime);
			for (int i = 0; i < Weapons.Length; i++)
			{
				Weapons[i].UpdateWeapon(dTime);
			}
		}

		protected virtual void Move(float dTime)
		{
			transform.position += transform.up * MoveSpeed * dTime;
			if (Turn == 0f)
			{
				return;
			}
			transform.Rotate(0f, 0f, -Turn * RotationSpeed);
		}
    }
}
