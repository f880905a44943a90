/*
 * One-shot trigger that gives the entering Player bonusScore and sets its state to 3.
 */
using UnityEngine;

namespace DownHillGame
{
    public class Objective : MonoBehaviour
    {
        public int bonusScore = 10;

        private bool hasBeenActivated;

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.isTrigger) return;
            ApplyToPlayer(collider.GetComponentInParent<Player>());
        }

        public void ApplyToPlayer(Player player)
        {
            if (hasBeenActivated) return;

            // A collider without a Player leaves hasBeenActivated false, so a later player can
            // still trigger it.
            if (player != null)
            {
                player.AddScore(bonusScore, true);
                player.SetState(3);
                hasBeenActivated = true;
            }
        }
    }
}
