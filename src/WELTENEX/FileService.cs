using System.IO;
using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// Reads and writes text files in the app's persistent data folder.
	/// </summary>
	public class FileService : IService
	{
		public void Initialize()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
		}

		/// <summary>
		/// Null when the file does not exist.
		/// </summary>
		public string Load(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, name);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		public void Save(string name, string text)
		{
			File.WriteAllText(Path.Combine(Application.persistentDataPath, name), text);
		}
	}
}
