/*
 * A workstation task that waits until its employee has stood at the station for two accumulated
 * seconds, then moves an item from the employee's inventory into the station's inventory and
 * reports completion.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class DropTask : WorkStationTask
    {
        private float timer = 0f;

        public DropTask(Transform aTarget, WorkStation aWorkStation) : base(aTarget, aWorkStation)
        {
            workstation = aWorkStation;
        }

        public override void Complete()
        {
            HandOverItem();

            base.Complete();
        }

        protected override void ProgressTask(float dTime)
        {
            base.ProgressTask(dTime);

            timer += dTime;
            if (timer >= 2)
            {
                Complete();
            }
        }

        #region Item Handling

        private void HandOverItem()
        {
            // A null prefab makes TakeItem remove and return the employee's first held item.
            Item newItem = currentEmployee.Inventory.TakeItem(null);
            workstation.Inventory.AddItem(newItem);
        }

        #endregion
    }
}
