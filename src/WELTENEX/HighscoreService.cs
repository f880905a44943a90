using System;
using System.Globalization;

namespace WELTENEX
{
	/// <summary>
	/// Last and best score; the best score is kept in AppBinder.Prefs and read back in Initialize.
	/// </summary>
	public class HighscoreService<T> : IService where T : IComparable<T>
	{
		private const string BestScoreKey = "bestScore";

		public T BestScore { get; private set; }
		public T LastScore { get; private set; }

		public void Initialize()
		{
			string text = AppBinder.Prefs.GetString(BestScoreKey);
			if (text != null)
			{
				BestScore = (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// A score only replaces the best one when it is higher.
		/// </summary>
		public void AddScore(T score)
		{
			LastScore = score;
			if (score.CompareTo(BestScore) > 0)
			{
				BestScore = score;
				AppBinder.Prefs.Set(BestScoreKey, score);
			}
		}
	}
}
