/*
 * Steers an enemy at random. A countdown timer that reaches zero is reset and gives Turn a new
 * random value.
 */
using UnityEngine;

namespace PirateHunt
{
  public class RandomEnemyBehaviour : EnemyBehaviour
  {
    private RandomEnemyBehaviourConfig config;

    private float timer;

    public RandomEnemyBehaviour (RandomEnemyBehaviourConfig aConfig)
    {
      config = aConfig;
      SetConfig (config);
    }

    public override void SetEnemy (Enemy enemy)
    {
      base.SetEnemy (enemy);
    }

    public override void UpdateBehaviour (float dTime)
    {
      base.UpdateBehaviour (dTime);

      // The timer starts at 0, so the first update already picks a direction.
      timer -= dTime;

      if (timer > 0) {
        return;
      }

      ResetTimer ();
      ChangeDirection ();
    }

    private void ResetTimer ()
    {
      // The defaults, 1 plus a spread of 1.5 times an offset in [-0.5, 0.5], give 0.25 to 1.75
      // between changes.
      timer = config.ChangeDirectionInterval + (Random.value - 0.5f) * config.ChangeDirectionVariation;
    }

    private void ChangeDirection ()
    {
      // The integer Range excludes its maximum, so Turn becomes -1, 0 or 1.
      Enemy.Turn = Random.Range (-1, 2);
    }
  }
}
