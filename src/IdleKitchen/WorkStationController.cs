/*
 * Registers the station groups from Binder into three static lists, storage, final and work, which
 * JobController draws from. Init initialises every slot in each set, keeps only the work slots
 * that already hold a group, and then recomputes which work slots are locked.
 * AddNewWorkStationGroup fills an empty slot with a new group instance, registers it and
 * recomputes the locks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationController : MonoBehaviour
    {
        public static List<WorkStationGroupSlot> StorageGroups = new List<WorkStationGroupSlot>();
        public static List<WorkStationGroupSlot> FinalGroups = new List<WorkStationGroupSlot>();
        public static List<WorkStationGroupSlot> WorkStationGroups = new List<WorkStationGroupSlot>();

        public static void Init()
        {
            WorkStationGroupSlot[] slots = Binder.Instance.FinalGroups;
            InitGroup(slots);
            for (int i = 0; i < slots.Length; i++)
            {
                FinalGroups.Add(slots[i]);
            }

            slots = Binder.Instance.StorageGroups;
            InitGroup(slots);
            for (int i = 0; i < slots.Length; i++)
            {
                StorageGroups.Add(slots[i]);
            }

            slots = Binder.Instance.WorkStationGroups;
            InitGroup(slots);
            for (int i = 0; i < slots.Length; i++)
            {
                // Empty work slots are skipped, so random picks never land on a slot without a
                // group.
                if(slots[i].WorkStationGroup != null)
                    WorkStationGroups.Add(slots[i]);
            }

            // unlock one more slot
            UnlockWorkStationGroupSlots();
        }

        private static void InitGroup(WorkStationGroupSlot[] groupSlot)
        {
            for (int i = 0; i < groupSlot.Length; i++)
            {
                groupSlot[i].Init();
            }
        }

        /// <summary>
        /// Returns the given station unchanged, so a waiting task keeps its current station.
        /// </summary>
        public static WorkStation GetSuitableWorkStationFor(Job job, WorkStation current)
        {
            return current;
        }

        private static void UnlockWorkStationGroupSlots()
        {
            WorkStationGroupSlot[] slots = Binder.Instance.WorkStationGroups;
            // The first slot is always unlocked, and each later slot unlocks once the slot before
            // it holds a group. Example: with groups in slots 0 and 1 only, slots 0, 1 and 2 are
            // unlocked.
            slots[0].IsLocked = false;
            for (int i = 1; i < slots.Length; i++)
            {
                slots[i].IsLocked = (slots[i - 1].WorkStationGroup == null);
            }
        }

        public static void AddNewWorkStationGroup(WorkStationGroupSlot slot)
        {
            if(slot == null || slot.WorkStationGroup != null)
            {
                return;
            }

            WorkStationGroup newGroup = Instantiate(Binder.Instance.WorkStationGroupPrefab);
            slot.SetWorkStationGroup(newGroup);
            newGroup.Init();
            WorkStationGroups.Add(slot);
            
            UnlockWorkStationGroupSlots();
        }

        public static void UpgradeWorkStationGroup(WorkStationGroupSlot slot)
        {

        }


    }
}
