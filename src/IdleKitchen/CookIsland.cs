/*
 * Lists the work-station slots that make up one cook island.
 */
using UnityEngine;

namespace IdleKitchen
{
	public class CookIsland : MonoBehaviour
	{
		public WorkStationSlot[] Slots;
	}
}
