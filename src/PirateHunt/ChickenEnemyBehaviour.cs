/*
 * Keeps an enemy sailing straight. The timer starts at zero, so the first update already resets
 * Turn to zero, and after that it does so again every ChangeDirectionInterval seconds.
 */
using UnityEngine;

namespace PirateHunt
{
    public class ChickenEnemyBehaviour : EnemyBehaviour
	{
        private ChickenEnemyBehaviourConfig config;
        private float timer;
        private Player player;

        public ChickenEnemyBehaviour(ChickenEnemyBehaviourConfig aConfig)
		{
			config = aConfig;
			SetConfig(config);
		}

        public override void SetEnemy(Enemy enemy)
        {
            base.SetEnemy(enemy);
            player = PirateHuntGame.Instance.Player;
        }

        public override void UpdateBehaviour(float dTime)
        {
            base.UpdateBehaviour(dTime);
            timer -= dTime;
            if (timer > 0)
			{
				return;
			}
			ResetTimer();
			ChangeDirection();
        }

		private void ResetTimer()
		{
			timer = config.ChangeDirectionInterval;
		}

		private void ChangeDirection()
		{
			// With Turn at zero, Boat.Move returns before rotating, so the boat holds its heading.
			Enemy.Turn = 0f;
		}
	}
}
