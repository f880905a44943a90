using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds the scene in code (placeholder until written).
    /// </summary>
    public static class DownHillScene
    {
        public static GameObject Build()
        {
            return SceneKit.Root();
        }
    }
}
