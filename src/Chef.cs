/*
 * An empty Role asset type that can be created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChefRole", menuName = "IdleKitchen/Emoloyee/ChefRole", order = 1)]
public class Chef : Role
{
}
