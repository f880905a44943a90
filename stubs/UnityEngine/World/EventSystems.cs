// Stand-in for the Unity engine (UnityEngine.EventSystems: EventSystem, PointerEventData, RaycastResult): there is
// no UI hit testing, so a UI ray cast finds nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>current is the last enabled EventSystem; there is none unless a scene makes one.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
    }
}
