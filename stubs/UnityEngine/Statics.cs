// Stand-in for Unity's static services (UnityEngine): Time, Screen, Application, Input, KeyCode, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static int frameCount { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "TowerBoxing");

		// Set by Quit(); the host ends its loop when it sees it.
		public static bool QuitRequested { get; internal set; }

		public static void Quit()
		{
			QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[open] " + url);
		}
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		// The host presses a key: GetKeyDown sees it during the next frame only.
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}

		internal static void EndFrame()
		{
			pressed.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}
}
