using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds the scene in code (placeholder until written).
    /// </summary>
    public static class IdleKitchenScene
    {
        public static GameObject Build()
        {
            return SceneKit.Root();
        }
    }
}
