using UnityEngine;

namespace WELTENEX
{
    public class InputReceiver : MonoBehaviour, IInputReceiver
    {

        /// <summary>
        /// Base receiver that handles nothing, so later receivers still get the touch.
        /// </summary>
        public virtual bool HandleMouseInput(MouseInputData data)
        {
            // false means: do not stop generate input click events.
            // true means: stop genrating events for other InputReceivers.
            return false;
        }

        /// <summary>
        /// False here means no text was handled.
        /// </summary>
        public virtual bool TextEntered(string text)
        {
            return false;
        }

    }
}
