/*
 * Holds a list of Item objects for a station or an employee and raises events when an item is
 * added or the list is cleared. TakeItem removes an item the list holds, takes the first item when
 * given null, and otherwise creates a new instance of the given prefab. MaxItemCount is only
 * reported through GetMaxItemCount.
 */
using UnityEngine;
using System.Collections.Generic;

namespace IdleKitchen
{
    public class ItemInventory : MonoBehaviour, IItemInventory
    {
        public int MaxItemCount = 1;

        public List<Item> items = new List<Item>();

        public event System.Action<Item> ItemAdded;
        public event System.Action ItemsCleared;

        public int GetMaxItemCount()
        {
            return MaxItemCount;
        }

        public int GetItemCount()
        {
            return items.Count;
        }

        public void AddItem(Item newItem)
        {
            if(!items.Contains(newItem))
                items.Add(newItem);

            // The event fires even when the item was already held, so listeners can see the same
            // item twice.
            TriggerItemAdded(newItem);
        }

        public void Clear(bool shouldDisolveOldItems)
        {
            // Listeners hear about the clear before the items are destroyed, while they can still
            // reach them.
            TriggerItemsCleared();

            if(shouldDisolveOldItems)
            {
                for(int i = 0; i < items.Count; i++)
                {
                    if(items[i].gameObject != null)
                        Destroy(items[i].gameObject);
                }
            }

            items.Clear();
        }

        public Item GetItem(int index)
        {
            // Clamping turns an out-of-range index into the first or last item. On an empty list
            // it yields -1, and the lookup throws.
            index = Mathf.Clamp(index, 0, items.Count - 1);
            return items[index];
        }

        public Item GetItem(Item prefab)
        {
            if(prefab == null)
            {
                return GetItem(0);
            }

            return Instantiate(prefab);
        }

        public Item TakeItem(Item prefab)
        {
            if(items.Contains(prefab))
            {
                items.Remove(prefab);

                return prefab;
            }

            if(prefab == null)
            {
                // Null resolves to the first held item, which the recursive call then removes
                // because the list contains it.
                return TakeItem(GetItem(0));
            }

            // A prefab the list does not hold is cloned, and the list stays unchanged.
            return Instantiate(prefab);
        }

        private void TriggerItemAdded(Item newItem)
        {
            if(ItemAdded != null)
            {
                ItemAdded(newItem);
            }
        }

        private void TriggerItemsCleared()
        {
            if(ItemsCleared != null)
            {
                ItemsCleared();
            }
        }
    }
}
