/*
 * Central registry of the app's controllers and services. Controllers come from serialized fields
 * and are reached through static properties that read from the single Instance, which Initialize
 * sets. No static accessor can be used before Initialize runs. Initialize creates the file and
 * preferences services. Then, only in play mode, it initializes each assigned controller in a
 * fixed order that ends with the game controller, and UpdateBinder updates them in that same order
 * every frame.
 */
using UnityEngine;

namespace WELTENEX
{
	public class AppBinder : MonoBehaviour
	{
		// Static references
		static AppBinder Instance;
		public static FileService File { get; private set; }
		public static PreferencesService Prefs { get; private set; }

		// Serialized controller references
		public UiController _UiController;
		public static UiController Ui
		{
			get { return Instance._UiController; }
		}
		public GameController _GameController;
		public static GameController Game
		{
			get { return Instance._GameController; }
		}
		public InputController _InputController;
		public static InputController Input
		{
			get { return Instance._InputController; }
		}
		public CameraController _CameraController;
		public static CameraController Camera
		{
			get { return Instance._CameraController; }
		}
		public SuspendResumeController _SuspendResumeController;
		public static SuspendResumeController SuspendResume
		{
			get { return Instance._SuspendResumeController; }
		}
		public AdsController _AdsController;
		public static AdsController Ads
		{
			get { return Instance._AdsController; }
		}
			
		/// <summary>
		/// Initializes all game controllers in correct order.
		/// </summary>
		public void Initialize()
		{
			// This is set first because every static property below reads through Instance.
			Instance = this;
			// Initialize services
			File = new FileService();
			Prefs = new PreferencesService();
			File.Initialize();
			Prefs.Initialize();
			// Outside play mode only the services are created; the controllers stay uninitialized.
			if (!Application.isPlaying)
			{
				return;
			}
			// Initialize controllers
			if (Ui != null)
			{
				Ui.Initialize();
			}
			if (Input != null)
			{
				Input.Initialize();
			}
			if (Camera != null)
			{
				Camera.Initialize();
			}
			if (SuspendResume != null)
			{
				SuspendResume.Initialize();
			}
			if (Ads != null)
			{
				Ads.Initialize();
			}
			// The game controller comes last, so its Initialize can use the UI, input, camera and
			// ads controllers already initialized.
			if (Game != null)
			{
				Game.Initialize();
			}
		}

		/// <summary>
		/// Static, so it acts on whichever binder last ran Initialize; controllers that are not
		/// assigned are skipped.
		/// </summary>
		public static void UpdateBinder(float dTime)
		{
			if (Ui != null)
			{
				Ui.UpdateController(dTime);
			}
			if (Input != null)
			{
				Input.UpdateController(dTime);
			}
			if (Camera != null)
			{
				Camera.UpdateController(dTime);
			}
			if (SuspendResume != null)
			{
				SuspendResume.UpdateController(dTime);
			}
			if (Ads != null)
			{
				Ads.UpdateController(dTime);
			}
			if (Game != null)
			{
				Game.UpdateController(dTime);
			}
		}
	}
}
