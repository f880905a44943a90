/*
 * Turns the touch in slot 0 into a Tap or LongTap event, each carrying whether the touch is on the
 * left half of the screen. Clicked and Hold are both subscribed. Whichever fires first
 * unsubscribes both, so one touch raises at most one of the two.
 */
using System;
using UnityEngine;

namespace WELTENEX
{
    public class TapInputBehaviour : InputBehaviour
    {
        public event Action<bool> Tap;
        public event Action<bool> LongTap;

        public override void Initialize(InputController controller)
        {
            base.Initialize(controller);

            controller.OnMouseDown += OnMouseDown;
        }

        /// <summary>
        /// Only a new touch in slot 0 subscribes, so a later touch while it is held adds nothing.
        /// </summary>
        private void OnMouseDown(MouseInputData[] mouseInputDatas, MouseInputData newData)
        {
            if (mouseInputDatas[0] != newData)
                return;

            mouseInputDatas[0].Clicked += OnClicked;
            mouseInputDatas[0].Hold += OnHold;
        }

        private void OnClicked(MouseInputData mouseInputData)
        {
            mouseInputData.Clicked -= OnClicked;
            mouseInputData.Hold -= OnHold;

            if (Tap != null)
                Tap(IsLeftScreenPosition(mouseInputData.CurrentPosition));

        }

        private void OnHold(MouseInputData mouseInputData)
        {
            mouseInputData.Clicked -= OnClicked;
            mouseInputData.Hold -= OnHold;

            if (LongTap != null)
                LongTap(IsLeftScreenPosition(mouseInputData.CurrentPosition));

        }

        private bool IsLeftScreenPosition(Vector2 pos)
        {
            // Example: on a 1080-wide screen x 539 counts as left, and x 540 or more as right.
            return Screen.width * 0.5f > pos.x;
        }

    }
}
