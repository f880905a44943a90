/*
 * Measures the horizontal drag of the touch in slot 0, in pixels and as a fraction of the screen
 * width read once at Initialize. On mouse-down with slot 0 filled, it stops listening for downs
 * and follows that touch's Moved and Released events. Release resumes listening. The values are
 * not reset and keep their last figures.
 */
using UnityEngine;

namespace WELTENEX
{
    public class SwipeInputBehaviour : InputBehaviour
    {

        public float Distance { get; private set; }
        public float DistanceRelative { get; private set; }

        public float Delta { get; private set; }
        public float DeltaRelative { get; private set; }

        private float screenWidth = 1f;

        public override void Initialize(InputController controller)
        {
            base.Initialize(controller);

            screenWidth = Screen.width;

            RegisterMouseDownListener();
        }

        private void OnMouseDown(MouseInputData[] mouseInputDatas, MouseInputData newData)
        {
            if (mouseInputDatas[0] == null)
                return;

            RemoveMouseDownListener();

            mouseInputDatas[0].Moved += OnMoved;
            mouseInputDatas[0].Released += OnReleased;
        }

        private void OnMoved(MouseInputData mouseInputData, Vector2 diff)
        {
            // Example: start x 100, current x 400 and width 1000 give Distance 300 and
            // DistanceRelative 0.3; a leftward drag is negative.
            Distance = mouseInputData.CurrentPosition.x - mouseInputData.StartPosition.x;
            Delta = diff.x;

            DistanceRelative = Distance / screenWidth;
            DeltaRelative = Delta / screenWidth;
        }

        private void OnReleased(MouseInputData mouseInputData)
        {
            RegisterMouseDownListener();
        }

        private void RegisterMouseDownListener()
        {
            controller.OnMouseDown += OnMouseDown;
        }

        private void RemoveMouseDownListener()
        {
            controller.OnMouseDown -= OnMouseDown;
        }

    }
}
