/*
 * Coin pickup that awards combo-multiplied score, plays a sound and destroys itself when a
 * player's solid collider touches it.
 */
using UnityEngine;
using WELTENEX;

namespace DownHillGame
{
    public class Coin : Collectable
    {
        private static float maxCollectDelay = 0.5f;

        /// <summary>
        /// Shared by every coin, so the combo spans coins: it holds the time of the last collection
        /// of any coin.
        /// </summary>
        private static float lastCollectTime = 0;

        private static int currentCollectStreak = 0;

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.isTrigger) return;
            var player = collider.GetComponentInParent<Player>();
            if (player == null) return;
            HandlePlayerTriggers(player);
        }

        protected override void Collect(Player player)
        {
            activated = true;
            player.AddScore(GetScore(), false);

            DownHillGame.Instance.SoundManager.PlaySound(SoundHelper.Checkpoint);

            lastCollectTime = Time.time;
            Die();
        }

        private int GetScore()
        {
            // Runs before Collect updates lastCollectTime, so it compares against the previous
            // coin; a gap over maxCollectDelay restarts the streak at 1. With Score 10, a third
            // coin inside the window returns 10 * 3 - 1 = 29.
            if ((Time.time > lastCollectTime + maxCollectDelay))
            {
                currentCollectStreak = 0;
            }
            currentCollectStreak++;

            if (currentCollectStreak > 1)
            {
                AppBinder.Ui.GetPanel<GameUi>(UiPanel.InGame).SetComboText(currentCollectStreak + "x Combo!", currentCollectStreak);
            }

            return Score * currentCollectStreak - 1;
        }

        private void Die()
        {
            Destroy(gameObject);
        }
    }
}
