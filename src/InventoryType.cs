/*
 * An empty StationType subclass that declares nothing of its own.
 */
using UnityEngine;

public class InventoryType : StationType
{
}
