/*
 * Holds the base interval and the random spread between RandomEnemyBehaviour's turn changes.
 */
using UnityEngine;

namespace PirateHunt
{
  public class RandomEnemyBehaviourConfig : EnemyBehaviourConfig
  {
    public float ChangeDirectionInterval = 1;
    public float ChangeDirectionVariation = 1.5f;
  }
}
