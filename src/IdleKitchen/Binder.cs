/*
 * Scene-wide holder of kitchen references (camera target, employees, station slots, roles, items),
 * reached through a static Instance set in Awake. Init starts the work-station controller and then
 * the job controller, in that order.
 */
using UnityEngine;

namespace IdleKitchen
{
	public class Binder : MonoBehaviour
	{
		public static Binder Instance;

		public Transform CameraTarget;
		public Employee[] Employees;
		public WorkStationGroupSlot[] StorageGroups;
		public WorkStationGroupSlot[] FinalGroups;
		public WorkStationGroupSlot[] WorkStationGroups;
		public Transform WorldUiTransform;
		public WorkStationGroup WorkStationGroupPrefab;
		public WorkStationGroupSlotWorldUi WorkStationGroupSlotWorldUiPrefab;
		public Transform WorkStationGroupSlotListUi;

		public Trainee TraineeRole;
		public Chef ChefRole;
		public Waiter WaiterRole;

		public Item Salad;
		public Item SaladPlate;
		public Item Tomato;
		public Item TomatoSaladPlate;

		private void Awake ()
		{
			Instance = this;
		}

		public static void Init ()
		{
			WorkStationController.Init ();
			JobController.Init ();
		}
	}
}
