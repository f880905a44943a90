/*
 * Asset data for the hunter: how often it re-aims at the player.
 */
namespace PirateHunt
{
    public class HunterEnemyBehaviourConfig : EnemyBehaviourConfig
    {
        public float ChangeDirectionInterval = 1f;
    }
}
