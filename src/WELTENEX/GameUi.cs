using System;
using UnityEngine;
using UnityEngine.UI;

namespace WELTENEX
{
	/// <summary>
	/// In-game screen: score, top text, a short combo text, the frame effect and the retry and
	/// second chance buttons shown after death.
	/// </summary>
	public class GameUi : PanelController
	{
		public Text ScoreText;
		public Text TopText;
		public Text ComboText;
		public float ComboDuration = 1f;
		public Animator FrameAnimator;
		public Button RetryButton;
		public VideoButton SecondChanceButton;

		public event Action RetryClicked;
		public event Action SecondChanceActivated;

		private float comboTimeLeft;

		public override void Initialize()
		{
			base.Initialize();
			SecondChanceButton.Initialize();
		}

		/// <summary>
		/// Hides the combo text once its duration has run out.
		/// </summary>
		public override void UpdateElement(float dTime)
		{
			base.UpdateElement(dTime);
			if (comboTimeLeft > 0)
			{
				comboTimeLeft -= dTime;
				if (comboTimeLeft <= 0)
				{
					ComboText.gameObject.SetActive(false);
				}
			}
		}

		public void SetScore(int score)
		{
			ScoreText.text = score.ToString();
		}

		public void SetTopText(string text)
		{
			TopText.text = text;
		}

		/// <summary>
		/// Each point of strength makes the text 10% bigger; strength 5 gives 1.5 times the size.
		/// </summary>
		public void SetComboText(string text, int strength)
		{
			ComboText.text = text;
			ComboText.transform.localScale = Vector3.one * (1f + strength * 0.1f);
			ComboText.gameObject.SetActive(true);
			comboTimeLeft = ComboDuration;
		}

		public void StartFrameEffect()
		{
			FrameAnimator.SetTrigger("Start");
		}

		public void SetRetryButtonVisible(bool visible)
		{
			RetryButton.gameObject.SetActive(visible);
		}

		public void SetSecondChanceButtonVisible(bool visible)
		{
			SecondChanceButton.gameObject.SetActive(visible);
		}

		/// <summary>
		/// Called by the retry button's click.
		/// </summary>
		public void RetryButtonClicked()
		{
			if (RetryClicked != null)
			{
				RetryClicked();
			}
		}

		/// <summary>
		/// Called by the second chance VideoButton's VideoCompleteAction after a finished video.
		/// </summary>
		public void SecondChanceVideoCompleted()
		{
			if (SecondChanceActivated != null)
			{
				SecondChanceActivated();
			}
		}
	}
}
