/*
 * Asset data for the bomber: how often it re-aims at the player.
 */
using UnityEngine;

namespace PirateHunt
{
    public class BomberEnemyBehaviourConfig : EnemyBehaviourConfig
    {
        public float ChangeDirectionInterval = 1f;
    }
}
