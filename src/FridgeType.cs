/*
 * An empty StationType subclass that declares no fields or methods.
 */
using UnityEngine;

public class FridgeType : StationType
{
}
