using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// Holds the scene's panels: opens, closes and finds them by UiPanel id and updates the open ones.
	/// </summary>
	public class UiController : Controller
	{
		public PanelController[] Panels;

		/// <summary>
		/// Every panel starts initialized and closed.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			for (int i = 0; i < Panels.Length; i++)
			{
				Panels[i].Initialize();
				Panels[i].Close();
			}
		}

		public override void UpdateController(float dTime)
		{
			base.UpdateController(dTime);
			for (int i = 0; i < Panels.Length; i++)
			{
				if (Panels[i].IsOpen())
				{
					Panels[i].UpdateElement(dTime);
				}
			}
		}

		public T OpenPanel<T>(UiPanel panel) where T : PanelController
		{
			T result = GetPanel<T>(panel);
			result.Open();
			return result;
		}

		/// <summary>
		/// Null when no panel of that type has the id.
		/// </summary>
		public T GetPanel<T>(UiPanel panel) where T : PanelController
		{
			for (int i = 0; i < Panels.Length; i++)
			{
				if (Panels[i].GetId() == (int)panel && Panels[i] is T)
				{
					return (T)Panels[i];
				}
			}
			return null;
		}

		public void CloseAllPanel()
		{
			for (int i = 0; i < Panels.Length; i++)
			{
				if (Panels[i].IsOpen())
				{
					Panels[i].Close();
				}
			}
		}

		/// <summary>
		/// The Android back key leaves the app.
		/// </summary>
		public void HandleBackButtonPressed()
		{
			Application.Quit();
		}
	}
}
