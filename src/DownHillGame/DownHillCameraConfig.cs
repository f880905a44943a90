/*
 * Camera configuration that fixes the follow speeds to constants and scales the x of the base
 * target position by xModifier; a base x of 4 with xModifier 0.5 gives 2.
 */
using UnityEngine;
using WELTENEX;

namespace DownHillGame
{
    public class DownHillCameraConfig : OffsetCameraConfig
    {
        public float xModifier;

        public override float GetMoveSpeedAbs ()
        {
            return 1;
        }

        public override float GetMoveSpeedRel ()
        {
            return 10;
        }

        public override float GetRotationSpeedRel ()
        {
            return 0;
        }

        public override Vector3 GetTargetPosition ()
        {
            Vector3 targetPosition = base.GetTargetPosition ();
            targetPosition.x *= xModifier;
            return targetPosition;
        }
    }
}
