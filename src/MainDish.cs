/*
 * An empty Category subclass with no fields or methods.
 */
using UnityEngine;

public class MainDish : Category
{
}
