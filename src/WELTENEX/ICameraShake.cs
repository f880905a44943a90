/*
 * Contract for camera shake: start it with a strength and duration, advance it with elapsed time,
 * and stop it.
 */
namespace WELTENEX
{
    using UnityEngine;

    public interface ICameraShake
    {
        void Shake(float strength, float duration);
        void UpdateShake(float dTime, Transform camera);
        void Stop();
    }
}
