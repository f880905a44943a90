/*
 * Shake that moves the camera along its own up and right axes, scaled by a curve sampled over the
 * latest shake's progress, and stops once that shake's duration has passed.
 */
using UnityEngine;

namespace WELTENEX
{
	[CreateAssetMenu(fileName = "DefaultCameraShake", menuName = "Camera/Shake/Default", order = 0)]
	public class DefaultCameraShake : CameraShake
	{
		public AnimationCurve			Frequence;
		public Vector2					Axis;

		public override void Shake(float strength, float duration)
		{
			base.Shake(strength, duration);
			IsRunning = true;
		}
		public override void UpdateShake(float dTime, Transform camera)
		{
			if (!IsRunning)
			{
				return;
			}
			base.UpdateShake(dTime, camera);
			if (LastTime < timeSinceLastStart)
			{
				Stop();
				return;
			}
			Vector3 offset = camera.up * Axis.y + camera.right * Axis.x;
			// Progress runs from 0 to 1; for example, 0.25 s into a 0.5 s shake samples the curve
			// at 0.5.
			float timeFactor = timeSinceLastStart / LastTime;
			offset *= Frequence.Evaluate(timeFactor);
			camera.position += offset;
		}
	}
}
