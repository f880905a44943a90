/*
 * Camera config that places the camera at an offset from the target and aims it at an offset point
 * on the target.
 */
using UnityEngine;

namespace WELTENEX
{
	public class OffsetCameraConfig : DefaultCameraConfig
	{
		public Vector3 PositionOffset;
		public Vector3 LookAtOffset;

		public override Vector3 GetTargetPosition()
		{
			return base.GetTargetPosition() + PositionOffset;
		}

		public override Vector3 GetTargetAngle()
		{
			// A target transform must be set; when the camera sits exactly on the aim point the
			// direction is zero and rotation is skipped.
			Vector3 pos = TargetTransform.position + LookAtOffset;
			Vector3 camPos = CameraTransform.position;
			Debug.DrawLine(pos, camPos, Color.yellow);
			return pos - camPos;
		}
	}
}
