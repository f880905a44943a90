/*
 * Holds click duration and click move tolerance values as an asset; SetActive publishes this
 * instance as the static Current.
 */
using UnityEngine;

namespace WELTENEX
{
	[CreateAssetMenu(fileName = "InputControllerConfig", menuName = "WELTENEX/Input/InputControllerConfig", order = 1)]
    public class InputControllerConfig : ScriptableObject
    {
        public float MaxClickDuration = .5f;
        public float MaxClickMoveTollerance = 5f;

		public static InputControllerConfig Current;

        public void SetActive()
        {
            Current = this;
        }
    }
}
