/*
 * An empty Category subclass that adds no data or behaviour.
 */
using UnityEngine;

public class Dessert : Category
{
}
