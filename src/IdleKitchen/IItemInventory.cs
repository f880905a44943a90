/*
 * Contract for an item store that reports current and maximum counts, adds items, finds them by
 * index or prefab, takes and clears them, and raises events on additions and clears.
 */
using System;

namespace IdleKitchen
{
    public interface IItemInventory
    {
        event Action<Item> ItemAdded;

        event Action ItemsCleared;

        int              GetMaxItemCount();
        int              GetItemCount();

        void             AddItem(Item   newItem);
        void             Clear(bool     shouldDisolveOldItems);
        Item             GetItem(int    index);
        Item             GetItem(Item   prefab);
        Item             TakeItem(Item  prefab);
    }
}
