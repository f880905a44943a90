using System.Collections.Generic;
using UnityEngine;
namespace WELTENEX
{
	/// <summary>
	/// Makes the Camera calculate where to go and how to fall there.
	/// Makes the camera unique
	/// </summary>
	public class CameraController : Controller
	{
		public Camera						Camera;
		public CameraConfig					defaultConfig;
		public CameraShake					defaultShake;

		private	CameraConfig				currentConfig;
		private CameraShake					currentShake;
		private	Transform					cameraBox;
		private	List<object>				pausedCallers = new List<object>();
		private bool						isPaused
		{
			get
			{
				 return pausedCallers.Count > 0;
			}
		}

		/// <summary>
		/// Initialize Camera config and the default config.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			defaultConfig.SetCameraTransform(Camera.transform);
			defaultConfig.SetTargetTransform(Camera.transform);

			SetCameraConfig(defaultConfig);
			SetCameraShake(defaultShake);
		}

		/// <summary>
		/// Update camera pos. First and apply rotation.
		/// </summary>
		/// <param name="dTime"> frame time</param>
		public override void UpdateController(float dTime)
		{
			// Without a config the camera does not move, rotate or shake.
			if (currentConfig == null)
			{
				return;
			}
			// Position
			Vector3 targetPosition = currentConfig.GetTargetPosition();
			targetPosition = CorrectPosition(targetPosition);
			Vector3 speedVector = targetPosition - Camera.transform.position;
			float distance = speedVector.magnitude;
			// Speed is a constant plus a part that grows with distance, so far moves are fast and
			// near moves slow. With both at 1, distance 9 and dTime 0.1, the step is 1.
			float speed = currentConfig.GetMoveSpeedAbs() + currentConfig.GetMoveSpeedRel() * distance;
			speed *= dTime;
			// Clamping to the distance stops the camera overshooting the target.
			Camera.transform.position += speedVector.normalized * Mathf.Clamp(speed, 0, distance);
			// Rotation
			Vector3 targetAngle = currentConfig.GetTargetAngle();
			// LookRotation needs a non-zero direction; returning here also skips the shake for
			// this frame.
			if (targetAngle == Vector3.zero)
			{
				return;
			}
			Quaternion rot = Quaternion.LookRotation(targetAngle, currentConfig.GetTargetUp());
			Camera.transform.rotation = Quaternion.Lerp(Camera.transform.rotation, rot, currentConfig.GetRotationSpeedRel() * dTime);
			// Shake
			if (currentShake != null)
			{
				// The shake is applied after the move, so its offset is added on top of this
				// frame's position.
				currentShake.UpdateShake(dTime, Camera.transform);
			}
		}
		/// <summary>
		/// Pausing is counted per caller; the camera stays paused until every caller that paused it
		/// has unpaused. Repeated calls from one caller count once.
		/// </summary>
		public void Pause(object caller, bool pause = true)
		{
			if (pause && !pausedCallers.Contains(caller))
			{
				pausedCallers.Add(caller);
			}
			if (!pause && pausedCallers.Contains(caller))
			{
				pausedCallers.Remove(caller);
			}
			if (currentConfig != null)
			{
				currentConfig.Pause(isPaused);
			}
		}
		/// <summary>
		/// Allows the camera to focus on other targets.
		/// </summary>
		public void SetCameraConfig(CameraConfig newConfig)
		{
			if (currentConfig != null)
			{
				currentConfig.Dismiss();
			}
			currentConfig = newConfig;
			if (currentConfig != null)
			{
				currentConfig.Initialize();
				currentConfig.Pause(isPaused);
			}
		}
		public void SetCameraShake(CameraShake newShake)
		{
			currentShake = newShake;
		}
		/// <summary>
		/// A box the camera is always in, used for cutscenes
		/// </summary>
		public void SetCameraBox(Transform box)
		{
			cameraBox = box;
		}
		/// <summary>
		/// Set the camera config back to the default
		/// </summary>
		public void ReturnToDefault()
		{
			SetCameraConfig(defaultConfig);
		}
		/// <summary>
		/// Push the camera back inside the predefined camera box,
		/// used for cutscenes and when the camera is handled by full script
		/// </summary>
		public Vector3 CorrectPosition(Vector3 position)
		{
			if (cameraBox == null)
			{
				return position;
			}

			Vector3 ret = position;
			float dif = cameraBox.position.x - position.x;
			float size = cameraBox.localScale.x * 0.5f;
			if (dif > size)
			{
				ret.x += dif - size;
			}
			else if (dif < -size)
			{
				ret.x += dif + size;
			}

			dif = cameraBox.position.y - position.y;
			size = cameraBox.localScale.y * 0.5f;
			if (dif > size)
			{
				ret.y += dif - size;
			}
			else if (dif < -size)
			{
				ret.y += dif + size;
			}

			dif = cameraBox.position.z - position.z;
			size = cameraBox.localScale.z * 0.5f;
			if (dif > size)
			{
				ret.z += dif - size;
			}
			else if (dif < -size)
			{
				ret.z += dif + size;
			}

			Debug.DrawLine(position, ret, Color.red);
			return ret;
		}
	}
}
