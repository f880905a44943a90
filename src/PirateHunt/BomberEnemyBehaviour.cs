/*
 * Steers an enemy toward the player on a fixed interval and draws a debug line to the player every
 * frame. SetEnemy caches the player, so PirateHuntGame.Instance.Player must exist before this
 * behaviour is attached.
 */
using UnityEngine;

namespace PirateHunt
{
    public class BomberEnemyBehaviour : EnemyBehaviour
	{
        private BomberEnemyBehaviourConfig config;
        private float timer;
        private Player player;

        public BomberEnemyBehaviour(BomberEnemyBehaviourConfig aConfig)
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
            Debug.DrawLine(Enemy.transform.position, player.transform.position, Color.yellow);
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
			// Turn follows the player's sideways offset, clamped: an offset of 3 units to the
			// right gives 1, 0.4 gives 0.4, and an offset to the left gives a negative value.
			Enemy.Turn = Mathf.Clamp(DirectionTo(player.transform.position).x, -1f, 1f);
		}
	}
}
