/*
 * An empty Role asset type that can be created from the editor's asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TraineeRole", menuName = "IdleKitchen/Emoloyee/TraineeRole", order = 1)]
public class Trainee : Role
{
}
