/*
 * Camera settings that follow a target with offsets given in the target's own axes. The camera's
 * up is kept along the outward direction from the world origin, and movement and rotation speeds
 * are fixed.
 */
using UnityEngine;

namespace WELTENEX
{
	public class ThirdPersonCameraConfig : DefaultCameraConfig
	{
		public Vector3 PositionOffset;
		public Vector3 LookAtOffset;

		public override void Initialize ()
		{
			base.Initialize ();
		}

		public override float GetMoveSpeedAbs ()
		{
			return 1f;
		}

		public override float GetMoveSpeedRel ()
		{
			return 10f;
		}

		public override float GetRotationSpeedRel ()
		{
			return 10f;
		}

		public override Vector3 GetTargetPosition ()
		{
			Vector3 res = base.GetTargetPosition ();
			// An offset of (0, 2, -5) adds 2 along the target's up and moves 5 back against its
			// forward axis.
			res += TargetTransform.right * PositionOffset.x + TargetTransform.up * PositionOffset.y + TargetTransform.forward * PositionOffset.z;

			Debug.DrawLine (CameraTransform.position, res, Color.white);
			return res;
		}

		public override Vector3 GetTargetAngle ()
		{
			Vector3 res = TargetTransform.up;
			res += TargetTransform.right * LookAtOffset.x + TargetTransform.up * LookAtOffset.y + TargetTransform.forward * LookAtOffset.z;
			return res;
		}

		public override Vector3 GetTargetUp ()
		{
			return TargetTransform.position.normalized;
		}
	}
}
