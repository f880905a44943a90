using System;
using System.Collections.Generic;
using UnityEngine;

namespace PirateHunt
{
  /// <summary>
  /// Keeps the objects on this planet and advances each of them once per UpdatePlanet call.
  /// </summary>
  public class Planet : MonoBehaviour {
    public float Radius;

    private List<GravityObject> objects = new List<GravityObject> ();

    public void UpdatePlanet (float dTime)
    {
      for (int a = 0; a < objects.Count; a++) {
        objects[a].UpdateObject (dTime);
      }
    }

    /// <summary>
    /// A second registration of the same object is ignored, so UpdatePlanet advances each object at
    /// most once per call.
    /// </summary>
    public void RegisterObject (GravityObject gravityObject)
    {
      if (objects.Contains (gravityObject)) {
        return;
      }
      objects.Add (gravityObject);
    }

    public void RemoveObject (GravityObject gravityObject)
    {
      if (!objects.Contains (gravityObject)) {
        return;
      }
      objects.Remove (gravityObject);
    }

    public void Clear ()
    {
      // Destroy takes effect later, so the list is emptied afterwards and the destroyed objects
      // are not updated again.
      for (int a = 0; a < objects.Count; a++) {
        Destroy (objects[a].gameObject);
      }
      objects.Clear ();
    }
  }
}
