/*
 * A workstation task that, after two accumulated seconds at the station, replaces everything in
 * the station's inventory with a new instance of the given product.
 */
using System;
using UnityEngine;

namespace IdleKitchen
{
    public class ProcessTask : WorkStationTask
    {
        private Item finalProduct;
        private float timer = 0f;

        public ProcessTask(Transform aTarget, WorkStation aWorkstation, Item product) : base(aTarget, aWorkstation)
        {
            workstation = aWorkstation;
            finalProduct = product;
        }

        public override void Complete()
        {
            CreateItem();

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

        private void CreateItem()
        {
            Item newItem = UnityEngine.Object.Instantiate(finalProduct);
            // Passing true destroys the ingredients' game objects before the product is added, so
            // the station ends up holding only the product.
            workstation.Inventory.Clear(true);
            workstation.Inventory.AddItem(newItem);
        }

        #endregion
    }
}
