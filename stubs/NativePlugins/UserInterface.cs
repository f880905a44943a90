// Stand-in for VoxelBusters Native Plugins (UI toasts): a toast prints its text.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eToastMessageLength
    {
        SHORT,
        LONG
    }

    /// <summary>Native UI; only toasts.</summary>
    public class UserInterface
    {
        public void ShowToast(string message, eToastMessageLength length)
        {
            Debug.Log("Toast: " + message);
        }
    }
}
