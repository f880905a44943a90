using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace WELTENEX
{
	/// <summary>
	/// Key/value preferences kept in one file through AppBinder.File, one key=value line each;
	/// loaded in Initialize and saved on every Set.
	/// </summary>
	public class PreferencesService : IService
	{
		private const string FileName = "preferences.txt";

		private Dictionary<string, string> values = new Dictionary<string, string>();

		public void Initialize()
		{
			values.Clear();
			string text = AppBinder.File.Load(FileName);
			if (text == null)
			{
				return;
			}
			foreach (string line in text.Split('\n'))
			{
				// Split at the first '=', so a value may itself contain '='.
				int index = line.IndexOf('=');
				if (index > 0)
				{
					values[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
				}
			}
		}

		/// <summary>
		/// Null when the key is absent.
		/// </summary>
		public string GetString(string key)
		{
			string value;
			values.TryGetValue(key, out value);
			return value;
		}

		/// <summary>
		/// 0 when the key is absent or not a number.
		/// </summary>
		public int GetInt(string key)
		{
			int value;
			int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
			return value;
		}

		/// <summary>
		/// Stores the value as invariant text; a null value removes the key.
		/// </summary>
		public void Set<T>(string key, T value)
		{
			if (value == null)
			{
				values.Remove(key);
			}
			else
			{
				values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> pair in values)
			{
				text.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
			}
			AppBinder.File.Save(FileName, text.ToString());
		}
	}
}
