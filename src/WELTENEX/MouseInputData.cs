using System;
using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// One touch from down to release: raises Moved on every move, Hold for a long still touch,
	/// Clicked for a short still one, then Released.
	/// </summary>
	public class MouseInputData
	{
		public Vector2 StartPosition { get; private set; }
		public Vector2 CurrentPosition { get; private set; }

		public event Action<MouseInputData, Vector2> Moved;
		public event Action<MouseInputData> Clicked;
		public event Action<MouseInputData> Hold;
		public event Action<MouseInputData> Released;

		private float startTime;
		private bool isHold;
		// Set once the touch leaves the tolerance; coming back does not make it still again.
		private bool leftTolerance;

		public MouseInputData(int id, float time, Vector2 position)
		{
			startTime = time;
			StartPosition = position;
			CurrentPosition = position;
		}

		/// <summary>
		/// Moves the touch and raises Hold once it has been down and still longer than a click.
		/// </summary>
		public void UpdateData(float time, Vector2 position)
		{
			Vector2 diff = position - CurrentPosition;
			CurrentPosition = position;
			if (Vector2.Distance(StartPosition, position) > InputControllerConfig.Current.MaxClickMoveTollerance)
			{
				leftTolerance = true;
			}
			if (diff != Vector2.zero && Moved != null)
			{
				Moved(this, diff);
			}
			if (!isHold && !leftTolerance && time - startTime > InputControllerConfig.Current.MaxClickDuration)
			{
				isHold = true;
				if (Hold != null)
				{
					Hold(this);
				}
			}
		}

		/// <summary>
		/// Ends the touch: a short still touch that was no hold is a click; Released always follows.
		/// </summary>
		public void Finalize(float time, Vector2 position)
		{
			UpdateData(time, position);
			if (!isHold && !leftTolerance && Clicked != null)
			{
				Clicked(this);
			}
			if (Released != null)
			{
				Released(this);
			}
		}
	}
}
