// Stand-in for the Unity engine (UnityEngine.UI: Graphic, Text, RawImage, Selectable, Button, Toggle, Slider,
// ScrollRect): widget state and events; nothing is drawn or hit-tested.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;

        /// <summary>onValueChanged fires only when the value changes.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f;
        public float maxValue = 1f;
        float current;

        /// <summary>Kept within minValue..maxValue; onValueChanged fires only when the value changes.</summary>
        public float value
        {
            get { return current; }
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>
    /// Moves its content (through content.localPosition) by velocity each frame, slowing by decelerationRate per
    /// second (unscaled time, as Unity's UI). horizontalNormalizedPosition = content.localPosition.x / (viewport width -
    /// content width), widths from sizeDelta.x (viewport defaults to this object's RectTransform): 0 puts the content's
    /// left edge at the viewport's, 1 its right edge.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public float decelerationRate = 0.135f;
        [System.NonSerialized] public Vector2 velocity;

        float Range
        {
            get
            {
                RectTransform view = viewport != null ? viewport : transform as RectTransform;
                return (view != null ? view.sizeDelta.x : 0f) - content.sizeDelta.x;
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return Range == 0f ? 0f : content.localPosition.x / Range; }
            set
            {
                Vector3 p = content.localPosition;
                p.x = value * Range;
                content.localPosition = p;
            }
        }

        /// <summary>Stand-in for a finger drag (host): moves the content by dx; velocity follows as Unity's drag smoothing.</summary>
        public void Drag(float dx)
        {
            if (!horizontal || content == null)
            {
                return;
            }
            Vector3 p = content.localPosition;
            p.x += dx;
            content.localPosition = p;
            float dt = Time.unscaledDeltaTime > 0f ? Time.unscaledDeltaTime : 1f / 60f;
            velocity.x = Mathf.Lerp(velocity.x, dx / dt, dt * 10f);
        }

        void Update()
        {
            float dt = Time.unscaledDeltaTime;
            if (content == null || dt <= 0f)
            {
                return;
            }
            velocity.x = horizontal ? velocity.x : 0f;
            velocity.y = vertical ? velocity.y : 0f;
            content.localPosition += new Vector3(velocity.x, velocity.y, 0f) * dt;
            velocity *= Mathf.Pow(decelerationRate, dt);
            velocity.x = Mathf.Abs(velocity.x) < 1f ? 0f : velocity.x;
            velocity.y = Mathf.Abs(velocity.y) < 1f ? 0f : velocity.y;
        }
    }
}
