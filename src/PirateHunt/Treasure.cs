/*
 * A boat that keeps turning at Turn 1 and is collected by the player. Its collisions with a Player
 * skip the Boat handling, and all others go through it.
 */
using UnityEngine;

namespace PirateHunt
{
  public class Treasure : Boat
  {
    public int Score = 1;

    public override void Initialize (Planet newPlanet)
    {
      base.Initialize (newPlanet);

      Turn = 1;
    }

    protected override void HandleCollision (Collider collider)
    {
      Player player = collider.GetComponent<Player> ();
      if (player == null) {
        base.HandleCollision (collider);
      }
    }
  }
}
