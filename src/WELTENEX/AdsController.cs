using System;
using UnityEngine.Advertisements;

namespace WELTENEX
{
	/// <summary>
	/// Rewarded video through Unity Ads: reports the placement's state and shows it on request.
	/// </summary>
	public class AdsController : Controller, IAdsController
	{
		public string GameId;
		public string PlacementId = "rewardedVideo";
		public bool TestMode;

		public event Action StateChanged;

		private AdsState lastState;

		public AdsState State
		{
			get
			{
				switch (Advertisement.GetPlacementState(PlacementId))
				{
					case PlacementState.Ready:
						return AdsState.Ready;
					case PlacementState.Disabled:
						return AdsState.Disabled;
					case PlacementState.Waiting:
						return AdsState.Waiting;
					case PlacementState.NoFill:
						return AdsState.NoFill;
					default:
						return AdsState.NotAvailable;
				}
			}
		}

		public override void Initialize()
		{
			base.Initialize();
			// Taken before initializing, so the first update reports the change to the buttons.
			lastState = State;
			Advertisement.Initialize(GameId, TestMode);
		}

		/// <summary>
		/// Raises StateChanged when the state differs from the last frame's.
		/// </summary>
		public override void UpdateController(float dTime)
		{
			base.UpdateController(dTime);
			AdsState state = State;
			if (state != lastState)
			{
				lastState = state;
				if (StateChanged != null)
				{
					StateChanged();
				}
			}
		}

		public bool TryStartVideo(Action<AdsResult> onComplete)
		{
			if (State != AdsState.Ready)
			{
				return false;
			}
			Advertisement.Show(PlacementId, new ShowOptions
			{
				resultCallback = result => onComplete(result == ShowResult.Finished ? AdsResult.Finished
					: result == ShowResult.Skipped ? AdsResult.Skipped : AdsResult.Failed)
			});
			return true;
		}
	}
}
