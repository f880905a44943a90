/*
 * Base one-shot pickup: the first non-trigger collider belonging to a Player adds Score to that
 * player, and the activated flag blocks any further collection; subclasses override Collect to add
 * effects.
 */
using UnityEngine;

namespace DownHillGame
{
    public class Collectable : MonoBehaviour
    {
        public int Score;

        protected bool activated;

        private void OnTriggerEnter(Collider collider)
        {
            // Ignoring trigger colliders means only a solid collider under a Player can collect.
            if (collider.isTrigger) return;
            var player = collider.GetComponentInParent<Player>();
            if (player == null) return;
            HandlePlayerTriggers(player);
        }

        protected virtual void HandlePlayerTriggers(Player player)
        {
            if (activated)
            {
                return;
            }

            Collect(player);
        }

        protected virtual void Collect(Player player)
        {
            player.AddScore(Score, true);
            activated = true;
        }
    }
}
