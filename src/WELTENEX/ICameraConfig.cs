/*
 * Contract for a camera setup with a lifecycle of initialize, dismiss and pause; it tracks a
 * target transform or position and supplies the target angle, the up vector and absolute or
 * relative speeds.
 */
namespace WELTENEX
{
    using UnityEngine;

    public interface ICameraConfig
    {
        void Initialize();
        void Dismiss();
        void Pause(bool pause);
        void SetTargetTransform(Transform transform);
        Vector3 GetTargetPosition();
        void SetTargetPosition(Vector3 newTarget);
        Vector3 GetTargetAngle();
        Vector3 GetTargetUp();
        float GetMoveSpeedAbs();
        float GetMoveSpeedRel();
        float GetRotationSpeedRel();
    }
}
