/*
 * Turns an enemy toward the player. The timer starts at zero, so the first update already picks a
 * turn rate. After that, Turn is refreshed every ChangeDirectionInterval seconds from the player's
 * sideways offset, and between refreshes the boat keeps turning at the last rate.
 */
using UnityEngine;

namespace PirateHunt
{
    public class HunterEnemyBehaviour : EnemyBehaviour
	{
        private HunterEnemyBehaviourConfig config;
        private float timer;
        private Player player;

        public HunterEnemyBehaviour(HunterEnemyBehaviourConfig aConfig)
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
			Enemy.Turn = Mathf.Clamp(DirectionTo(player.transform.position).x, -1f, 1f);
		}
	}
}
