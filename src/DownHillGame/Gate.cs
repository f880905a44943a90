/*
 * Pickup that collects once like Collectable, adding its Score, and then shakes the default camera
 * with the arguments 15 and 0.2.
 */
using WELTENEX;
using UnityEngine;

namespace DownHillGame
{
    public class Gate : Collectable
    {
        private void OnTriggerEnter(Collider collider)
        {
            if (collider.isTrigger) return;
            var player = collider.GetComponentInParent<Player>();
            if (player == null) return;
            HandlePlayerTriggers(player);
        }

        protected override void Collect(Player player)
        {
            base.Collect(player);

            AppBinder.Camera.defaultShake.Shake(15, 0.2f);
        }
    }
}
