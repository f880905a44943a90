/*
 * World marker for a slot. It shows the Empty object when the slot has no group and the Full
 * object when it has one, shows neither while the slot is locked, and asks WorkStationController
 * to add a group when triggered.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationGroupSlotWorldUi : MonoBehaviour
    {
        public GameObject Empty;
        public GameObject Full;
        public WorkStationGroupSlot Slot;

        public void SetSlot(WorkStationGroupSlot groupSlot)
        {
			Slot = groupSlot;
            UpdateUi();
        }

        public void UpdateUi()
        {
            // Calls made before SetSlot change nothing.
            if (Slot == null)
            {
                return;
            }
            if (Empty != null)
            {
                Empty.SetActive(Slot.WorkStationGroup == null && !Slot.IsLocked);
            }
            if (Full != null)
            {
                Full.SetActive(Slot.WorkStationGroup != null && !Slot.IsLocked);
            }
        }

        public void HandleAdd()
        {
			WorkStationController.AddNewWorkStationGroup(Slot);
        }

        public void HandleUpgrade()
        {
        }
    }
}
