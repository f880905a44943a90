/*
 * Slot that initializes its WorkStation, if one is assigned, when Init is called.
 */
using UnityEngine;

namespace IdleKitchen
{
    public class WorkStationSlot : MonoBehaviour
    {
        public WorkStation WorkStation;

		public void Init()
		{
			if (WorkStation != null)
			{
				WorkStation.Init();
			}
		}
    }
}
