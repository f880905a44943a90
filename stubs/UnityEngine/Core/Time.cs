// Stand-in for the Unity engine (UnityEngine.Time, Screen, Application): frame timing and device facts set by the frame loop and host.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Frame timing, advanced by EngineLoop.RunFrame.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Screen size in pixels, settable by the host.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    /// <summary>Application facts; Quit is recorded.</summary>
    public static class Application
    {
        static string dataPath;

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>Stand-in only: true once Quit was called.</summary>
        public static bool QuitRequested { get; set; }

        public static string persistentDataPath
        {
            get
            {
                return dataPath ?? Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "unity-standin", "persistentData");
            }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }
    }
}
