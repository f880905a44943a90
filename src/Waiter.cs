/*
 * An empty Role asset type, also available from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "WaiterRole", menuName = "IdleKitchen/Emoloyee/WaiterRole", order = 1)]
public class Waiter : Role
{
}
