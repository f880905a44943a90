/*
 * An empty StationType subclass with no members of its own.
 */
using UnityEngine;

public class CounterType : StationType
{
}
