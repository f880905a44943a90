using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// Base camera behaviour asset. It follows a target transform or a fixed position, gives move
	/// and rotation speeds, and has empty lifecycle hooks for subclasses. In both getters the
	/// target transform takes priority over the stored position.
	/// </summary>
	public class CameraConfig : ScriptableObject, ICameraConfig
	{
		protected	Transform			CameraTransform;
		protected	Transform			TargetTransform;
		protected	Vector3				TargetPosition;

		public virtual void Initialize()
		{

		}
		public virtual void Dismiss()
		{

		}
		public virtual void Pause(bool pause)
		{

		}
		/// <summary>
		/// The speeds return 1 unless a subclass overrides them.
		/// </summary>
		public virtual float GetMoveSpeedAbs()
		{
			return 1;
		}
		public virtual float GetMoveSpeedRel()
		{
			return 1;
		}
		public virtual float GetRotationSpeedRel()
		{
			return 1;
		}
		public virtual void SetCameraTransform(Transform aTransform)
		{
			CameraTransform = aTransform;
		}
		public virtual void SetTargetTransform(Transform aTransform)
		{
			TargetTransform = aTransform;
		}
		public virtual void SetTargetPosition(Vector3 newTarget)
		{
			TargetPosition = newTarget;
			// Clearing the transform lets the fixed position take effect, since the getters prefer
			// a set transform.
			TargetTransform = null;
		}
		public virtual Vector3 GetTargetPosition()
		{
			if (TargetTransform != null)
			{
				return TargetTransform.position;
			}
			return TargetPosition;
		}
		public virtual Vector3 GetTargetAngle()
		{
			if (TargetTransform != null)
			{
				return TargetTransform.forward;
			}
			// With no target, the camera faces world forward.
			return Vector3.forward;
		}
		public virtual Vector3 GetTargetUp()
		{
			return Vector3.up;
		}
	}
}
