/*
 * Scene slot that holds at most one WorkStationGroup and owns two views. The world UI is always
 * created, from the slot's own prefab or Binder's fallback. The list UI is created only when a
 * prefab is set. Init, run from Start, binds both views to the slot, then reapplies the current
 * group so the world UI refreshes and the group moves to the slot. Finally it initializes the
 * group.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationGroupSlot : MonoBehaviour
    {
        public WorkStationGroup WorkStationGroup;
        public WorkStationGroupSlotWorldUi Ui;
		public WorkStationGroupSlotListUi ListUi;
		public WorkStationGroupSlotWorldUi WorkStationGroupSlotWorldUiPrefab;
		public WorkStationGroupSlotListUi WorkStationGroupSlotListUiPrefab;
		
		/// <summary>
		/// Writing this field directly skips the world UI refresh that the IsLocked setter
		/// performs.
		/// </summary>
		public bool _isLocked = true;
		
		public Category Category
		{
			get
			{
				// The category comes from the group's first recipe; it is null when there is no
				// group or the group has no recipes.
				if (WorkStationGroup == null
					|| WorkStationGroup.Recipes.Count == 0)
				{
					return null;
				}
				else
				{
					return WorkStationGroup.Recipes[0].Category;
				}
			}
		}
		public bool IsLocked
		{
			get
			{
				return _isLocked;
			}
			set
			{
				// The world UI reads IsLocked, so the value is stored before UpdateUi; Ui must
				// already be assigned.
				_isLocked = value;
				Ui.UpdateUi();
			}
		}
        void Start()
        {
            Init();
        }

        public void Init()
        {
            // A UI assigned in the inspector is reused; otherwise one is created under Binder's
            // world UI root at the slot's position.
            if (Ui == null)
            {
				WorkStationGroupSlotWorldUi uiPrefab = WorkStationGroupSlotWorldUiPrefab;
				if (uiPrefab == null)
				{
					uiPrefab = Binder.Instance.WorkStationGroupSlotWorldUiPrefab;
				}
                Ui = Instantiate(uiPrefab);
                Ui.transform.SetParent(Binder.Instance.WorldUiTransform, false);
                Ui.transform.position = transform.position;
            }
            Ui.SetSlot(this);

			if (ListUi == null)
			{
				WorkStationGroupSlotListUi listUiPrefab = WorkStationGroupSlotListUiPrefab;
				if (listUiPrefab != null)
				{
					ListUi = Instantiate(listUiPrefab);
					ListUi.transform.SetParent(Binder.Instance.WorkStationGroupSlotListUi, false);
					ListUi.transform.position = transform.position;
					ListUi.SetWorkStationGroupSlot(this);
				}
			}

			// Reapplying the current group refreshes the world UI and snaps the group to the
			// slot's position.
			SetWorkStationGroup(WorkStationGroup);
			if (WorkStationGroup != null)
			{
				WorkStationGroup.Init();
			}
        }

        public void SetWorkStationGroup(WorkStationGroup group)
        {
            WorkStationGroup = group;
            // UpdateUi runs even for a null group so the world UI can switch to its empty state.
            Ui.UpdateUi();
            if (WorkStationGroup == null)
            {
                return;
            }
            WorkStationGroup.transform.position = transform.position;
        }
    }
}
