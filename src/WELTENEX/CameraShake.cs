/*
 * Base shake asset that collects requested shakes: total duration, the latest duration, and the
 * strongest and weakest strengths, plus timers that UpdateShake advances. It does not move the
 * camera; subclasses do that in UpdateShake.
 */
using UnityEngine;
namespace WELTENEX
{
	public class CameraShake : ScriptableObject, ICameraShake
	{
		public	bool	IsRunning;

		protected float timeTotal = 0;
		protected float LastTime = 0;
		protected float timeSinceStart = 0;
		protected float timeSinceLastStart = 0;
		protected float strongestShake = 0;
		/// <summary>
		/// This starts at float.MaxValue so the first Shake always lowers it.
		/// </summary>
		protected float weakestShake = float.MaxValue;

		/// <summary>
		/// Adds a shake that starts now
		/// </summary>
		public virtual void Shake(float strength, float duration)
		{
			timeTotal += duration;
			LastTime = duration;
			// A new shake restarts the timer for the latest shake; timeSinceStart keeps running.
			timeSinceLastStart = 0;
			if (strongestShake < strength)
			{
				strongestShake = strength;
			}
			if (weakestShake > strength)
			{
				weakestShake = strength;
			}
		}

		/// <summary>
		/// Updates by camera controller
		/// </summary>
		public virtual void UpdateShake(float dTime, Transform camera)
		{
			timeSinceLastStart += dTime;
			timeSinceStart += dTime;
		}

		/// <summary>
		/// Reset all shakes
		/// </summary>
		public virtual void Stop()
		{
			// LastTime and timeSinceLastStart are left as they are; the next Shake overwrites
			// them.
			IsRunning = false;
			timeTotal = 0;
			timeSinceStart = 0;
			strongestShake = 0;
			weakestShake = float.MaxValue;
		}
	}
}
