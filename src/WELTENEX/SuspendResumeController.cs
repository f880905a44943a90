/*
 * Turns Unity's application pause, resume and quit callbacks into Suspended and Resumed events;
 * GameLoaded raises Resumed too.
 */
using System;

namespace WELTENEX
{
	// for pausing and unpausing game
	public class SuspendResumeController : Controller
	{
		public event Action Resumed;

		public event Action Suspended;

		/// <summary>
		/// Unity passes true when the app goes to the background and false when it comes back.
		/// </summary>
		void OnApplicationPause(bool isPaused)
		{
			if (isPaused)
			{
				TriggerSuspended();
			}
			else
			{
				TriggerResume();
			}
		}

		void OnApplicationQuit()
		{
			TriggerSuspended();
		}

		public void GameLoaded()
		{
			TriggerResume();
		}

		private void TriggerSuspended()
		{
			// Nothing is logged when no handler is subscribed.
			if (Suspended != null)
			{
				Logger.Log(Logger.LogType.System, "TriggerSuspended");
				Suspended();
			}
		}

		private void TriggerResume()
		{
			if (Resumed != null)
			{
				Logger.Log(Logger.LogType.System, "TriggerResume");
				Resumed();
			}
		}
	}
}
