/*
 * An empty MonoBehaviour that marks the objects inventories hold and move.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
     
}
