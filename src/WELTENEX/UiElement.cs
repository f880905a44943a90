using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// UI element that is open while its GameObject is active.
	/// </summary>
	public class UiElement : MonoBehaviour, IUiElement
	{
		public virtual int GetId()
		{
			return GetInstanceID();
		}

		public virtual void Initialize()
		{

		}

		public virtual void UpdateElement(float dTime)
		{

		}

		public virtual void Open()
		{
			gameObject.SetActive(true);
		}

		public virtual void Close()
		{
			gameObject.SetActive(false);
		}

		public virtual bool IsOpen()
		{
			return gameObject.activeSelf;
		}
	}
}
