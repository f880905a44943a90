/*
 * An automatic gun that fires at opposing objects inside its trigger volume. Initialize must set
 * Parent first, because the team check, the projectile's planet and its shooter all come from it.
 * Trigger enter and exit keep a list of opposing, non-neutral enemies, and each enemy's Died event
 * drops it. UpdateWeapon counts the cooldown down, advances the projectiles this weapon fired, and
 * then shoots at the first listed enemy once the cooldown has run out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PirateHunt
{
  public class Weapon : MonoBehaviour
  {
    public Projectile ProjectilePrefab;
    public Transform SpawnPoint;

    private GravityObject Parent;

    public float CoolDown = 1; //seconds
    private float currentCoolDown;

    private List<GravityObject> projectiles = new List<GravityObject> ();
    private List<GravityObject> enemies = new List<GravityObject> ();

    private void OnTriggerEnter (Collider collider)
    {
      HandleTriggerEnter (collider);
    }

    private void OnTriggerExit (Collider collider)
    {
      HandleTriggerExit (collider);
    }

    public void Initialize (GravityObject aParent)
    {
      Parent = aParent;
    }

    public void UpdateWeapon (float dTime)
    {
      // Keeps falling below zero while idle, so a shot fires as soon as an enemy appears. At
      // CoolDown 1 and steps of 0.02, about 50 updates pass between shots.
      currentCoolDown -= dTime;

      // The weapon updates the projectiles it fired itself, once per UpdateWeapon call. The loop
      // runs backwards because a projectile that dies leaves the list.
      for (int a = projectiles.Count - 1; a >= 0; a--) {
        projectiles[a].UpdateObject (dTime);
      }
      CheckEnemyInRange ();
    }

    private void CheckEnemyInRange ()
    {
      if (enemies.Count == 0) {
        return;
      }
      // Targets the enemy that has been listed longest, not the nearest one.
      Fire (enemies[0]);
    }

    private void HandleTriggerEnter (Collider collider)
    {
      if (collider.isTrigger) {
        return;
      }

      GravityObject gravityObject = collider.GetComponentInParent<GravityObject> ();

      if (gravityObject == null) {
        return;
      }

      // Teams are compared with the parent's team, not with the weapon itself.
      if (gravityObject.CurrentTeam == Parent.CurrentTeam || gravityObject.CurrentTeam == GravityObject.Team.Neutral) {
        return;
      }

      AddEnemyInRange (gravityObject);
    }

    private void HandleTriggerExit (Collider collider)
    {
      // Other objects' trigger volumes are ignored, so only solid colliders count.
      if (collider.isTrigger) {
        return;
      }

      GravityObject gravityObject = collider.GetComponentInParent<GravityObject> ();

      if (gravityObject == null) {
        return;
      }

      // Exit does no team check. Removing an object that was never listed does nothing.
      RemoveEnemyInRange (gravityObject);
    }

    private void AddEnemyInRange (GravityObject enemy)
    {
      if (!enemies.Contains (enemy)) {
        enemies.Add (enemy);
        // Subscribed while the foe is in range, so a foe that dies drops out even while still
        // inside the trigger.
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

    private void Fire (GravityObject target)
    {
      if (currentCoolDown > 0) {
        return;
      }

      currentCoolDown = CoolDown;
      Projectile projectile = CreateProjectile ();
      // Links the shot to its shooter and target after it is placed, which also hooks the target's
      // death.
      projectile.SetEntities (Parent, target);
    }

    private Projectile CreateProjectile ()
    {
      Projectile projectile = Instantiate (ProjectilePrefab);
      // Joins the parent's planet and starts at the spawn point's position and rotation.
      projectile.Initialize (Parent.Planet);
      projectile.transform.position = SpawnPoint.position;
      projectile.transform.rotation = SpawnPoint.rotation;
      // This subscription takes the shot out of the projectiles list when it dies, and the
      // backward loop in UpdateWeapon depends on that.
      projectile.Died += OnProjectileDied;

      projectiles.Add (projectile);

      return projectile;
    }

    private void OnProjectileDied (GravityObject gravityObject)
    {
      if (projectiles.Contains (gravityObject)) {
        projectiles.Remove (gravityObject);
      }
    }
  }
}
