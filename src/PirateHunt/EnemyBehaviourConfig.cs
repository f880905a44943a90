/*
 * Asset data shared by every enemy kind: prefab, tint and boat speeds.
 */
using UnityEngine;

namespace PirateHunt
{
    public class EnemyBehaviourConfig : ScriptableObject
    {
        public Enemy Prefab;
        public Color PirateColor;
        public float MoveSpeed = 1f;
        public float RotationSpeed = 1f;
    }
}
