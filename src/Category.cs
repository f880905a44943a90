/*
 * An empty ScriptableObject base that Recipe references and the dish kinds extend.
 */
using UnityEngine;

public class Category : ScriptableObject
{
    
}
