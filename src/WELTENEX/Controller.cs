using UnityEngine;
namespace WELTENEX
{
	/// <summary>
	/// Base for controllers that AppBinder initialises once and then updates every frame.
	/// </summary>
	public abstract class Controller : MonoBehaviour, IController
	{
		/// <summary>
		/// Called to initialize this controller.
		/// </summary>
		public virtual void Initialize()
		{

		}

		/// <summary>
		/// Called every update to run this controller.
		/// </summary>
		public virtual void UpdateController(float dTime)
		{

		}

		/// <summary>
		/// Reset is a virtual hook with no behaviour here.
		/// </summary>
		public virtual void Reset()
		{

		}
	}
}
