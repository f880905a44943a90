/*
 * A player-steered boat that turns while input is held, collects treasure on contact and reports
 * when it dies. Each collision goes through HandleCollision: a Treasure collider adds its Score
 * and raises Scored, and any other collider goes to the Boat handling. SetInput subscribes to the
 * input's Down and Up events, so Turn follows the held side.
 */
using WELTENEX;
using System;
using UnityEngine;

namespace PirateHunt
{
  public class Player : Boat
  {
    private HoldInputBehaviour input;

    public event Action Scored;

    public int Score { get; private set; }

    private void OnCollisionEnter (Collision collision)
    {
      HandleCollision (collision.collider);
    }

    public override void Initialize (Planet newPlanet)
    {
      base.Initialize (newPlanet);

      Score = 0;
    }

    public override void UpdateObject (float dTime)
    {
      base.UpdateObject (dTime);
    }

    protected override void HandleCollision (Collider collider)
    {
      Treasure treasure = collider.GetComponent<Treasure> ();
      if (treasure == null) {
        base.HandleCollision (collider);
        return;
      }

      CollectTreasure (treasure);
    }

    /// <summary>
    /// Stores the killer and raises Died without calling the base Die.
    /// </summary>
    public override void Die (GravityObject theKiller)
    {
      killer = theKiller;
      TriggerDied ();
    }

    private void CollectTreasure (Treasure treasure)
    {
      Score += treasure.Score;
      TriggerScored ();
    }

    public void SetInput (HoldInputBehaviour InputBehaviour)
    {
      input = InputBehaviour;

      input.Down += InputOnDown;
      input.Up += InputOnUp;
    }

    private void InputOnUp ()
    {
      Turn = 0;
    }

    private void InputOnDown (bool isLeft)
    {
      // A left hold turns at -1, any other hold at 1.
      Turn = isLeft ? -1 : 1;
    }

    private void TriggerScored ()
    {
      if (Scored != null) {
        Scored ();
      }
    }
  }
}
