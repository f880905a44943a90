/*
 * List row that follows its slot vertically: each frame it projects the slot's world position to
 * the screen with the app camera and copies only the y value, keeping its own x and z.
 */
using UnityEngine;

namespace IdleKitchen
{
	public class WorkStationGroupSlotListUi : MonoBehaviour
	{
		WorkStationGroupSlot Slot;

		void Start()
		{
			GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		}

		void Update()
		{
			// Slot must be set through SetWorkStationGroupSlot before the first Update.
			UpdatePosition();
		}

		public void SetWorkStationGroupSlot(WorkStationGroupSlot groupSLot)
		{
			Slot = groupSLot;
		}

		void UpdatePosition()
		{
			Camera cam = WELTENEX.AppBinder.Camera.Camera;
			Vector3 pos = cam.WorldToScreenPoint(Slot.transform.position);
			Vector3 copy = transform.position;
			copy.y = pos.y;
			transform.position = copy;

		}

	}
}
