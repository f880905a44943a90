/*
 * Display holder for a work station's inventory: after it subscribes to an inventory, each added
 * item is moved under this object and placed one unit above its origin.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationPuppet : MonoBehaviour
    {
        public void SetItemInventory(IItemInventory inventory)
        {
            inventory.ItemAdded += OnInventoryItemAdded;
            inventory.ItemsCleared += OnInventoryItemsCleared;
        }

        private void OnInventoryItemsCleared()
        {
        }

        private void OnInventoryItemAdded(Item item)
        {
            // With false, the item's local values are kept and then overwritten below.
            item.transform.SetParent(transform, false);
            item.transform.localPosition = new Vector3(0, 1f, 0);
        }
    }
}
