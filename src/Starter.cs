/*
 * An empty Category subclass with no members of its own.
 */
using UnityEngine;

public class Starter : Category
{
}
