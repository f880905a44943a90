// Stand-in for the Unity engine (UnityEngine.Input, Touch, KeyCode): input state that the host sets for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One finger on the screen.</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>The keyboard keys that the scripts read.</summary>
    public enum KeyCode
    {
        Escape, R
    }

    /// <summary>Touches and keys; the mouse follows finger 0.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Vector2 mouse;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static Vector3 mousePosition
        {
            get { return mouse; }
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && touches.Exists(t => t.fingerId == 0);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        /// <summary>Stand-in only: puts a finger down or moves it.</summary>
        public static void SetTouch(int fingerId, Vector2 position)
        {
            Touch t = new Touch { fingerId = fingerId, position = position };
            int i = touches.FindIndex(x => x.fingerId == fingerId);
            if (i < 0)
            {
                touches.Add(t);
            }
            else
            {
                touches[i] = t;
            }
            if (fingerId == 0)
            {
                mouse = position;
            }
        }

        /// <summary>Stand-in only: lifts a finger.</summary>
        public static void RemoveTouch(int fingerId)
        {
            touches.RemoveAll(x => x.fingerId == fingerId);
        }

        /// <summary>Stand-in only: the key counts as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>Stand-in only: forgets the keys pressed this frame.</summary>
        public static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Reset()
        {
            touches.Clear();
            keysDown.Clear();
            mouse = Vector2.zero;
        }
    }
}
