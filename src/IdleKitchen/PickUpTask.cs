/*
 * A workstation task that, after two accumulated seconds at the station, takes an item from the
 * station's inventory into the employee's inventory, may then release the station, and reports
 * completion. If the station does not hold the prefab, a new instance of it is created; with a
 * null prefab, the station's first item is taken.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class PickUpTask : WorkStationTask
    {
        private WorkStation workstation;
        private Item prefab;
        private float timer = 0f;
        private bool shouldFreeStation = true;

        public PickUpTask(WorkStation aWorkstation, Item aPrefab, bool freeStation = true) : base(aWorkstation.EmployeeTarget, aWorkstation)
        {
            prefab = aPrefab;
            workstation = aWorkstation;
            shouldFreeStation = freeStation;
        }

        public override void Complete()
        {
            CreateItem();
            // The station is released only when emptied and when this task is allowed to free it;
            // the simple job's storage pickup passes false.
            if(shouldFreeStation && workstation.Inventory.GetItemCount() == 0)
            {
                workstation.JobDone();
            }
            
            base.Complete();
        }

        protected override void ProgressTask(float dTime)
        {
            base.ProgressTask(dTime);

            timer += dTime;
            // The timer counts only while the employee is in range, because ProgressTask runs only
            // then.
            if (timer >= 2)
            {
                Complete();
            }
        }

        #region Item Handling

        private void CreateItem()
        {
            Item newItem = workstation.Inventory.TakeItem(prefab);

            currentEmployee.Inventory.AddItem(newItem);
        }

        #endregion
    }
}
