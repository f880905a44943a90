/*
 * Tracks a 3D point under the touch in slot 0 while it is held: each behaviour update casts a ray
 * from the camera given to SetCamera through that touch's position. The hit is stored as
 * CurrentPoint, and the previous hit moves to LastPoint. Mouse-down is only listened to while
 * idle. A down with slot 0 filled swaps that listener for the touch's Released event, and the
 * release swaps it back.
 */
using UnityEngine;

namespace WELTENEX
{
    public class Point3DInputBehaviour : InputBehaviour
    {
        public bool IsActive { get; private set; }

        public Vector3 CurrentPoint { get; private set; }
        public Vector3 LastPoint { get; private set; }

        private Camera cam;

        // Gather Data
        private MouseInputData inputData;

        public override void Initialize(InputController controller)
        {
            base.Initialize(controller);

            IsActive = false;

            RegisterMouseDownListener();
        }

        public override void UpdateBehaviour(float dTime)
        {
            base.UpdateBehaviour(dTime);

            // Without SetCamera nothing is tracked, even while a touch is held.
            if (!IsActive || cam == null)
                return;

            var ray = cam.ScreenPointToRay(inputData.CurrentPosition);
            RaycastHit hit;
            // A frame whose ray hits nothing leaves both points at their last values.
            if (Physics.Raycast(ray, out hit))
            {
                LastPoint = CurrentPoint;

                CurrentPoint = hit.point;

                Debug.DrawLine(CurrentPoint, CurrentPoint + Vector3.up, Color.red);
            }

        }

        public void SetCamera(Camera camera)
        {
            cam = camera;
        }

        private void OnMouseDown(MouseInputData[] mouseInputDatas, MouseInputData newData)
        {
            // A down from another slot alone does not start tracking.
            if (mouseInputDatas[0] == null)
                return;

            RemoveMouseDownListener();

            IsActive = true;

            inputData = mouseInputDatas[0];

            mouseInputDatas[0].Released += OnReleased;
        }

        private void OnReleased(MouseInputData mouseInputData)
        {
            mouseInputData.Released -= OnReleased;

            RegisterMouseDownListener();

            IsActive = false;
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
