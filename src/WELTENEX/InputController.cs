using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace WELTENEX
{
    public class InputController : Controller
    {
        public InputControllerConfig Config;

        public InputBehaviour DefaultBehaviour;

        private MouseInputData[] MouseDataArray;

        private List<IInputReceiver> tempInputReceivers;

        public const int SUPPORTED_TOUCHES = 5;

        /// <summary>
        /// Raised once per new touch after raycast receivers had their turn; passes all five slots
        /// and the new data.
        /// </summary>
        public event Action<MouseInputData[], MouseInputData> OnMouseDown;

        private void Update()
        {
            // Android back button code
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AppBinder.Ui.HandleBackButtonPressed();
            }

            // Finger ids seen this frame; any slot not seen is finalized below.
            var existingMouseEvents = new List<int>();

            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                // Finger ids past the supported slots have no MouseInputData and are ignored.
                if (touch.fingerId >= SUPPORTED_TOUCHES)
                    continue;

                // Update already existing MouseInputData
                UpdateMouseData(touch.fingerId, true, touch.position);

                existingMouseEvents.Add(touch.fingerId);
            }

            // Send finilized
            for (int i = 0; i < SUPPORTED_TOUCHES; i++)
            {
                if (existingMouseEvents.Contains(i))
                    continue;

                // There was InputData, which is now canceled!
                if (MouseDataArray[i] != null)
                    UpdateMouseData(i, false, MouseDataArray[i].CurrentPosition);
            }
        }

        public override void Initialize()
        {
            base.Initialize();

            Config.SetActive();

            // Must run before the first Update, which indexes this array.
            MouseDataArray = new MouseInputData[SUPPORTED_TOUCHES];

            if(DefaultBehaviour != null)
                DefaultBehaviour.Initialize(this);
        }

        public override void UpdateController(float dTime)
        {
            base.UpdateController(dTime);

            if (DefaultBehaviour != null)
                DefaultBehaviour.UpdateBehaviour(dTime);
        }

        /// <summary>
        /// In case you need temp information about raycasts outside mouse down events.
        /// </summary>
        public List<IInputReceiver> GetTempInputReceivers()
        {
            // Non-null only during a mouse down, while receivers and listeners are running; null
            // at all other times.
            return tempInputReceivers;
        }

        /// <summary>
        /// Update Mouse Input Data and call mouse down event!
        /// </summary>
        private void UpdateMouseData( int id, bool isActive, Vector2 position)
        {
            var data = MouseDataArray[id];

            // Newly generated!
            if (data == null && isActive)
            {
                // Ignore EventSystem busy events
                if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                    return;

                data = CreateNewMouseInputData(id, Time.time, position);

                MouseDataArray[id] = data;

                // RayCast into World
                tempInputReceivers = TriggerRaycast(data);            // Might trigger data updates!

                HandleInputReceiver(tempInputReceivers, data);

                // The screen has been clicked...
                // This should also be called BEFORE some behaviours have generated an onClick.
                TriggerMouseDown(data);

                tempInputReceivers = null;
            }
            // Update Data
            else if (data != null && isActive)
            {
                data.UpdateData(Time.time, position);
            }
            // End
            else if (data != null && !isActive)
            {
                Logger.Log(Logger.LogType.System, "Finalize newPos: " + position);
                data.Finalize(Time.time, position);
                // Clearing the slot lets the same finger id start a new touch next frame.
                MouseDataArray[id] = null;


            }
        }

        private MouseInputData CreateNewMouseInputData(int id, float time, Vector2 position)
        {
            return new MouseInputData(id, time, position);
        }

        /// <summary>
        /// Raycast into the 3d world.
        /// </summary>
        private List<IInputReceiver> TriggerRaycast(MouseInputData data)
        {
            // Touches over UI reach no 3D receivers but still raise OnMouseDown.
            if (IsPointerOverUIObject(data))
                return new List<IInputReceiver>();

            var cam = Camera.main;
            Ray ray = cam.ScreenPointToRay(data.CurrentPosition);
            // Hits are only checked up to 100 units from the main camera, and sorted nearest first.
            RaycastHit[] hits = Physics.RaycastAll(ray, 100);
            Array.Sort(hits, (x, y) => x.distance.CompareTo(y.distance));

            var inputReceivers = new List<IInputReceiver>();
            for (int i = 0; i < hits.Length; i++)
            {
                var receiver = hits[i].collider.GetComponent<IInputReceiver>();
                if (receiver != null)
                    inputReceivers.Add(receiver);
            }

            return inputReceivers;
        }

        private bool IsPointerOverUIObject(MouseInputData data)
        {
            if (EventSystem.current == null)
                return false;

            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = data.CurrentPosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            return results.Count > 0;
        }

        private void HandleInputReceiver(List<IInputReceiver> receiverList, MouseInputData data)
        {
            for (int i = 0; i < receiverList.Count; i++)
            {
                // Receivers are asked nearest first; the first that returns true stops the rest.
                if (receiverList[i].HandleMouseInput(data))
                    break;
            }
        }

        private void TriggerMouseDown(MouseInputData newData)
        {
            if (OnMouseDown != null)
                OnMouseDown(MouseDataArray, newData);
        }
    }
}
