/*
 * A projectile that falls toward the sea while drifting partly toward its target. Each update
 * lowers HeightOffset by Gravity per step, runs the base update, moves, then splashes and dies
 * once HeightOffset drops below zero. SetEntities must run before the first update, because Move
 * and Die both read Target.
 */
using UnityEngine;

namespace PirateHunt
{
  public class Projectile : GravityObject
  {
    public GameObject SplashPrefab;

    public GravityObject Parent;
    public GravityObject Target;

    public float MoveSpeed = 1;
    public float Gravity = 0.5f;
    public float SelfGuided = 0.2f;

    public override void UpdateObject (float dTime)
    {
      HeightOffset -= Gravity * dTime;

      base.UpdateObject (dTime);
      Move (dTime);
      CheckLand ();
    }

    public void SetEntities (GravityObject aParent, GravityObject aTarget)
    {
      Parent = aParent;
      Target = aTarget;
      // If the target dies first, this shot dies with it through TargetDied.
      Target.Died += TargetDied;
    }

    private void TargetDied (GravityObject target)
    {
      Die (null);
    }

    public override void Die (GravityObject theKiller = null)
    {
      // A shot that dies first leaves its target's Died event.
      Target.Died -= TargetDied;
      base.Die (theKiller);
    }

    private void Move (float dTime)
    {
      // With the default SelfGuided of 0.2, the step is 0.8 of -up plus 0.2 of the unit vector to
      // the target. The sum is not renormalized, so its length lies between 0.6 and 1 before
      // MoveSpeed*dTime scales it.
      Vector3 dir = -transform.up * (1 - SelfGuided) + (Target.transform.position - transform.position).normalized * SelfGuided;
      dir *= MoveSpeed * dTime;

      transform.position += dir;
    }

    private void CheckLand ()
    {
      if (HeightOffset < 0) {
        Splash ();
        Die (null);
      }
    }

    protected override void HandleCollision (Collider collider)
    {
      base.HandleCollision (collider);
    }

    private void Splash ()
    {
      GameObject splashObject = Instantiate (SplashPrefab);
      splashObject.transform.position = transform.position;
      splashObject.transform.rotation = transform.rotation;
    }
  }
}
