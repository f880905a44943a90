/*
 * A mine boat that drifts toward the nearest opposing object inside its trigger sphere. Trigger
 * enter and exit keep an enemies list. Trigger colliders, colliders without a GravityObject, the
 * mine's own team and Neutral are skipped, and each listed enemy's Died event removes it again.
 * Move steps toward the closest listed enemy, more strongly the nearer it is. Initialize sizes the
 * sphere to TriggerRadius.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PirateHunt
{
  public class SeaMine : Boat
  {
    public SphereCollider Trigger;

    public float TriggerRadius = 7;

    private List<GravityObject> enemies = new List<GravityObject> ();

    private void OnTriggerEnter (Collider collider)
    {
      HandleTriggerEnter (collider);
    }

    private void OnTriggerExit (Collider collider)
    {
      HandleTriggerExit (collider);
    }

    public override void Initialize (Planet newPlanet)
    {
      base.Initialize (newPlanet);

      Trigger.radius = TriggerRadius;
    }

    public override void UpdateObject (float dTime)
    {
      base.UpdateObject (dTime);
    }

    protected override void Move (float dTime)
    {
      GravityObject closestEnemy = GetClosestEnemy ();

      if (closestEnemy == null) {
        return;
      }

      Vector3 direction = closestEnemy.transform.position - transform.position;

      // With TriggerRadius 7, an enemy 7 away gives 0, one 3.5 away gives 0.5, and one nearly
      // touching gives close to 1. Clamp01 keeps an enemy beyond the radius at 0.
      float powerFactor = Mathf.Clamp01 ((TriggerRadius - direction.magnitude) / TriggerRadius);
      transform.position += direction.normalized * MoveSpeed * dTime * powerFactor;
    }

    private GravityObject GetClosestEnemy ()
    {
      // Starting at MaxValue lets the first enemy win. An empty list returns null, and Move then
      // does nothing.
      float currentDistance = float.MaxValue;
      float distance = 0;
      GravityObject found = null;


      for (int a = 0; a < enemies.Count; a++) {
        distance = Vector3.Distance (transform.position, enemies[a].transform.position);
        if (distance < currentDistance) {
          found = enemies[a];
          currentDistance = distance;
        }
      }

      return found;
    }

    private void HandleTriggerEnter (Collider collider)
    {
      // Other objects' trigger volumes are ignored, so only solid colliders add enemies.
      if (collider.isTrigger) {
        return;
      }

      // Searched upward from the collider, so a collider on a child object still resolves to its
      // owner.
      GravityObject gravityObject = collider.GetComponentInParent<GravityObject> ();

      if (gravityObject == null) {
        return;
      }

      if (gravityObject.CurrentTeam == CurrentTeam || gravityObject.CurrentTeam == Team.Neutral) {
        return;
      }

      AddEnemyInRange (gravityObject);
    }

    private void HandleTriggerExit (Collider collider)
    {
      if (collider.isTrigger) {
        return;
      }

      GravityObject gravityObject = collider.GetComponentInParent<GravityObject> ();

      if (gravityObject == null) {
        return;
      }

      // Exit skips the team check. Removing an object that was never listed does nothing.
      RemoveEnemyInRange (gravityObject);
    }

    private void AddEnemyInRange (GravityObject enemy)
    {
      // An object whose several colliders enter is listed, and subscribed to, only once.
      if (!enemies.Contains (enemy)) {
        enemies.Add (enemy);
        enemy.Died += OnEnemyDied;
      }
    }

    private void OnEnemyDied (GravityObject enemy)
    {
      RemoveEnemyInRange (enemy);
    }

    private void RemoveEnemyInRange (GravityObject enemy)
    {
      if (enemies.Contains (enemy)) {
        enemies.Remove (enemy);
        enemy.Died -= OnEnemyDied;
      }
    }

    protected override bool ShouldSkipDiePrefab ()
    {
      // The death effect is skipped only if another team killed the mine and there is no prefab.
      return killer != null && killer.CurrentTeam != CurrentTeam && base.ShouldSkipDiePrefab ();
    }
  }
}
