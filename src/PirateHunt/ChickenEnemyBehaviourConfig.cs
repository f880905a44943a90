/*
 * Asset data for the chicken: how often it resets its heading.
 */
namespace PirateHunt
{
    public class ChickenEnemyBehaviourConfig : EnemyBehaviourConfig
    {
        public float ChangeDirectionInterval = 1f;
    }
}
