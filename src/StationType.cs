/*
 * An empty ScriptableObject base that several station kinds extend.
 */
using UnityEngine;

public class StationType : ScriptableObject
{
}
