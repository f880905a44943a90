using UnityEngine;

namespace WELTENEX
{
	/// <summary>
	/// Writes framework messages to the Unity log, prefixed with their type.
	/// </summary>
	public static class Logger
	{
		public enum LogType
		{
			System
		}

		public static void Log(LogType type, string message)
		{
			Debug.Log(type + ": " + message);
		}
	}
}
