using System;
using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// Reports a hold on the left or right half of the screen, using only the first pointer.
	/// </summary>
	public class HoldInputBehaviour : InputBehaviour {

		public event Action<bool> Down;
		public event Action Up;

		public override void Initialize(InputController controller)
		{
			base.Initialize(controller);
			controller.OnMouseDown += OnMouseDown;
		}

		void OnMouseDown(MouseInputData[] mouseInputDatas, MouseInputData newData)
		{
			// The down event is ignored when the first pointer slot is empty.
			if (mouseInputDatas[0] == null)
			{
				return;
			}
			// Use first mouse only; removing first keeps one subscription when a later touch
			// arrives while it is held.
			mouseInputDatas[0].Released -= OnReleased;
			mouseInputDatas[0].Released += OnReleased;
			if (Down != null)
			{
				Down(IsLeftScreenPosition(mouseInputDatas[0].CurrentPosition));
			}
		}
		void OnReleased(MouseInputData mouseInputData)
		{
			mouseInputData.Released -= OnReleased;
			if (Up != null)
			{
				Up();
			}
		}

		/// <summary>
		/// A point exactly on the middle counts as the right side.
		/// </summary>
		bool IsLeftScreenPosition(Vector2 pos)
		{
			return Screen.width * 0.5f > pos.x;
		}
	}
}
