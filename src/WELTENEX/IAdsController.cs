/*
 * Ad availability states and video outcomes, plus a controller that exposes its state, signals
 * state changes and tries to start a video that reports its result through a callback.
 */
using System;

namespace WELTENEX {
    public enum AdsState {
        Ready,
        Disabled,
        NoFill,
        NotAvailable,
        Waiting
    }

    public enum AdsResult {
        Finished,
        Failed,
        Skipped
    }

    public interface IAdsController {
        event Action StateChanged;

        AdsState State { get; }

        bool TryStartVideo (Action<AdsResult> onComplete);
    }
}
