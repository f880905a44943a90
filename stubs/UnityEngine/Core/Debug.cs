// Stand-in for the Unity engine (UnityEngine.Debug, GUI): logs go to standard output, drawing is recorded or ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Console logging; lines are not drawn.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + (message ?? "Null"));
        }

        /// <summary>Prints type, message and the first stack line of an exception.</summary>
        public static void LogException(Exception e)
        {
            string stack = e.StackTrace ?? "";
            int end = stack.IndexOf('\n');
            LogError(e.GetType().Name + ": " + e.Message + " " + (end < 0 ? stack : stack.Substring(0, end)).Trim());
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    /// <summary>Immediate mode GUI; Box texts of the current frame are kept in Boxes.</summary>
    public static class GUI
    {
        /// <summary>Stand-in only: texts drawn with Box in the last OnGUI pass.</summary>
        public static List<string> Boxes = new List<string>();

        internal static void BeginFrame()
        {
            Boxes.Clear();
        }

        public static void Box(Rect position, string text)
        {
            Boxes.Add(text);
        }
    }
}
