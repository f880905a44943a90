/*
 * An empty StationType subclass that adds no fields or behaviour.
 */
using UnityEngine;

public class BoardType : StationType
{
}
