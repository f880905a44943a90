using UnityEngine;

namespace WELTENEX
{
	public class App : MonoBehaviour
	{
		/// <summary>
		/// AppController only exists once during the lifecycle of the application. It is a singleton.
		/// </summary>
		public static App Instance;

		/// <summary>
		/// Controller holder to access controllers used in this instance
		/// </summary>
		public AppBinder AppBinder;

		/// <summary>
		/// Called by unity automatically
		/// </summary>
		void Awake()
		{
			// Make sure there can only be one App Controller instance at a time
			// In the rare sitation of multipe in a scene, duplicates get destroyed
			if (Instance != null)
			{
				// The duplicate is destroyed before it can replace Instance, so the first App
				// stays in charge.
				Destroy(gameObject);
				Debug.LogError("App ERROR! You have added a secound App. GameObject: " +
					gameObject.name + " " + gameObject.GetInstanceID());
				return;
			}
			// Set singleton instance
			Instance = this;
		}

		/// <summary>
		/// Called by unity automatically
		/// </summary>
		void Start()
		{
			// Initialisation waits for Start so every Awake in the scene, including this
			// singleton's, has run first.
			Initialize();
		}

		/// <summary>
		/// Called by unity automatically
		/// </summary>
		void Update()
		{
			Update(Time.deltaTime);
		}

		/// <summary>
		/// Initializes the hierarchy of game controllers
		/// </summary>
		void Initialize()
		{
			// Initialize first controller to let order and reference throughout controller work.
			AppBinder.Initialize();
			// Start game
			AppBinder.Game.StartGame();
		}

		/// <summary>
		/// Update the hierarchy of all game controllers to let logical order work.
		/// High level controllers need updates by low level controllers
		/// </summary>
		void Update(float dTime)
		{
			AppBinder.UpdateBinder(dTime);
		}
	}
}
