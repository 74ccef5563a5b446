using UnityEngine;

namespace Tortavel.ToolKit
{
	/// <summary>
	/// Development log: messages go to Debug.Log until development mode is switched off.
	/// </summary>
	public class ZedLogger : SimpleSingleton<ZedLogger>
	{
		private bool _developmentMode = true;

		public void DisableDevelopmentMode()
		{
			_developmentMode = false;
		}

		public static void Log(string message)
		{
			Log(message, LoggerContext.General);
		}

		public static void Log(string message, LoggerContext context)
		{
			if (Instance._developmentMode)
			{
				Debug.Log(context + ": " + message);
			}
		}
	}
}
