/*
 * Game controller for a ready, play and retry cycle. Initialize opens the in-game and ready
 * panels, wires the retry and second-chance events, and loads the highscore service. StartGame
 * shows the in-game panel with the retry and second-chance buttons hidden. Retry goes back to the
 * ready panel and calls LoadGame, while a second chance shows the ready panel with a tap callback
 * that resumes play without reloading.
 */
using UnityEngine;

namespace WELTENEX
{
	public class DefaultGameController : GameController
	{
		protected HighscoreService<int> highscore;
		protected GameUi gameUi;
		protected ReadyUi readyUi;
		protected bool isRunning;
		protected bool isSecondChance;

		public override void Initialize()
		{
			base.Initialize();

			// Init Game UI
			gameUi = AppBinder.Ui.OpenPanel<GameUi>(UiPanel.InGame);
			gameUi.RetryClicked += SetReady;
			gameUi.SecondChanceActivated += HandleSecondChance;
			// Init ready UI
			readyUi = AppBinder.Ui.OpenPanel<ReadyUi>(UiPanel.Ready);
			// Tapping the ready panel starts a fresh game.
			readyUi.SetTapCallback(StartGame);
			// Load highscore
			highscore = new HighscoreService<int>();
			highscore.Initialize();
		}

		public override void StartGame()
		{
			base.StartGame();
			// Display in-game state
			AppBinder.Ui.CloseAllPanel();
			AppBinder.Ui.OpenPanel<GameUi>(UiPanel.InGame);
			gameUi.SetRetryButtonVisible(false);
			gameUi.SetSecondChanceButtonVisible(false);
			isRunning = true;
		}

		protected virtual void SetReady()
		{
			AppBinder.Ui.CloseAllPanel();
			AppBinder.Ui.OpenPanel<ReadyUi>(UiPanel.Ready);
			// A second chance swapped the tap callback, so a fresh game starts it again.
			readyUi.SetTapCallback(StartGame);
			LoadGame();
		}

		protected virtual void HandleSecondChance()
		{
			isSecondChance = true;
			AppBinder.Ui.CloseAllPanel();
			ReadyUi readyScreen = AppBinder.Ui.OpenPanel<ReadyUi>(UiPanel.Ready);
			// This replaces the tap callback, which SetReady later sets back to StartGame.
			readyScreen.SetTapCallback(() => { StartSecondChance(); });
		}

		protected virtual void StartSecondChance()
		{
			// Play resumes without LoadGame, so isSecondChance stays true for this run.
			isRunning = true;
			AppBinder.Ui.CloseAllPanel();
			AppBinder.Ui.OpenPanel<GameUi>(UiPanel.InGame);
			gameUi.SetRetryButtonVisible(false);
			gameUi.SetSecondChanceButtonVisible(false);
		}
		protected virtual void LoadGame()
		{
			// Clearing the flag marks the next run as a fresh game; an override that skips base
			// leaves it set.
			isSecondChance = false;
		}

		public GameUi GetGameUi()
		{
			return gameUi;
		}
	}
}
