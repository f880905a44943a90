/*
 * Base input behaviour asset that stores the InputController it was initialized with; subclasses
 * subscribe to that controller and may override the per-frame update.
 */
using UnityEngine;

namespace WELTENEX {
	public abstract class InputBehaviour : ScriptableObject, IInputBehaviour
	{
		protected InputController controller;

		public virtual void Initialize(InputController aController)
		{
			controller = aController;
		}
		public virtual void UpdateBehaviour(float dTime)
		{

		}
	}
}
