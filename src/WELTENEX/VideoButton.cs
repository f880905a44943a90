/*
 * Button for a rewarded video. It mirrors the ads controller's state in loading, ready and
 * disabled objects, starts a video when clicked, and runs the configured action only when the
 * video finishes. OnlyShowReady keeps the loading and disabled objects hidden, so only the ready
 * state is ever shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace WELTENEX
{
    public class VideoButton : UiElement
    {
        public bool OnlyShowReady;
        public GameObject LoadingGO;
        public GameObject ReadyGO;
        public GameObject DisabledGO;
        public Button Button;
        public Button.ButtonClickedEvent VideoCompleteAction;
        
        public override void Initialize()
        {
            base.Initialize();
            // The handler stays subscribed until the button is destroyed, so the button keeps
            // following ads state changes.
            AppBinder.Ads.StateChanged += OnStateChanged;
            UpdateState();
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the ads controller from calling into a destroyed button.
            AppBinder.Ads.StateChanged -= OnStateChanged;
        }

        private void UpdateState()
        {
            AdsState state = AppBinder.Ads.State;
            // Disabled, no-fill and not-available states all show the disabled object, unless
            // OnlyShowReady is set.
            DisabledGO.SetActive(((state == AdsState.Disabled) || (state == AdsState.NoFill)
                || (state == AdsState.NotAvailable)) && !OnlyShowReady);
            LoadingGO.SetActive(state == AdsState.Waiting && !OnlyShowReady);
            // The button can be clicked only in the Ready state, and ReadyGO follows the same
            // flag.
            Button.interactable = (state == AdsState.Ready);
            ReadyGO.SetActive(Button.interactable);
        }

        void OnStateChanged()
        {
            UpdateState();
        }

        public void WatchVideo()
        {
            AppBinder.Ads.TryStartVideo(VideoComplete);
        }
        void VideoComplete(AdsResult result)
        {
            // Any result other than Finished does not invoke the action.
            if (result == AdsResult.Finished)
            {
				VideoCompleteAction.Invoke();
            }
        }
    }
}
