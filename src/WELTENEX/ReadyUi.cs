using System;

namespace WELTENEX
{
	/// <summary>
	/// Ready screen: a tap on its full-screen button runs the callback the game controller set.
	/// </summary>
	public class ReadyUi : PanelController
	{
		private Action tapCallback;

		public void SetTapCallback(Action callback)
		{
			tapCallback = callback;
		}

		/// <summary>
		/// Called by the full-screen button.
		/// </summary>
		public void ScreenTapped()
		{
			if (tapCallback != null)
			{
				tapCallback();
			}
		}
	}
}
