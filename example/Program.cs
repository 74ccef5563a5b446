// The start: plays Unity's part for the game. Builds the scene, runs frames, turns typed commands
// into touches, clicks, swipes and keys, and prints what the player would see.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace OBTARO.TowerBoxing.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Example <save folder>, commands on standard input: wait <seconds>, tap left|right, click <Component>.<Method>, swipe left|right, key escape, show, quit");
				return 2;
			}

			Directory.CreateDirectory(args[0]);
			Application.persistentDataPath = Path.GetFullPath(args[0]);
			Screen.SetResolution(640, 960, true);
			UnityEngine.Random.seed = 1;

			Scene.Build();
			Frame();
			Display.Print(true, true);

			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;

				Console.WriteLine("> " + string.Join(" ", words));
				if (words[0] == "quit")
					break;

				string error = Run(words[0], words.Length > 1 ? words[1] : string.Empty);
				if (error != null)
					Console.WriteLine("[error] " + error);
			}

			if (Application.QuitRequested)
				Console.WriteLine("[quit] the game has closed");
			return 0;
		}

		// Runs one command, then shows what changed; gives the reason when it can't be run.
		private static string Run(string command, string argument)
		{
			bool side = argument == "left" || argument == "right";
			switch (command)
			{
				case "wait":
					float seconds;
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
						return "wait <seconds>";
					for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Application.QuitRequested; i--)
						Frame();
					Display.Print(false, true);
					return null;

				case "tap":
					if (!side)
						return "tap left|right";
					UICamera.Press(Scene.Touch.gameObject, new Vector2(argument == "left" ? 160f : 480f, 480f));
					break;

				case "swipe":
					if (!side)
						return "swipe left|right";
					EasyTouch.Swipe(new Vector2(argument == "left" ? -400f : 400f, 0f));
					break;

				case "key":
					if (argument != "escape")
						return "key escape";
					Input.PressKey(KeyCode.Escape);
					break;

				case "click":
					string error = Click(argument);
					if (error != null)
						return error;
					break;

				case "show":
					Display.Print(true, true);
					return null;

				default:
					return "unknown command " + command + " (wait, tap, click, swipe, key, show, quit)";
			}

			Frame();
			Display.Print(false, command == "tap");
			return null;
		}

		// What an NGUI button does: its click message goes to the handler's object, unless the button can't be pressed.
		private static string Click(string target)
		{
			string[] parts = target.Split('.');
			if (parts.Length != 2 || parts[0].Length == 0 || parts[1].Length == 0)
				return "click <Component>.<Method>";

			MonoBehaviour component = Scene.FindActive(parts[0]);
			if (component == null)
				return "no active " + parts[0] + " on the screen";
			if (!HasMethod(component.GetType(), parts[1]))
				return parts[0] + " has no method " + parts[1];

			UIButton button;
			if (Scene.Buttons.TryGetValue(target, out button) && (!Scene.OnScreen(button) || !button.isEnabled))
			{
				Console.WriteLine("[button] " + button.name + (Scene.OnScreen(button) ? " is disabled" : " is not on the screen"));
			}
			else
			{
				if (UICamera.ignoreAllEvents)
					Console.WriteLine("[button] UI input is blocked");
				UICamera.Notify(component.gameObject, parts[1], null);
			}
			return null;
		}

		private static bool HasMethod(Type type, string method)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == method && m.GetParameters().Length <= 1)
						return true;
				}
			}
			return false;
		}

		// One frame at the game's frame rate (Application.targetFrameRate, which the game sets to 60).
		private static float FrameTime
		{
			get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); }
		}

		private static void Frame()
		{
			EngineLoop.Step(FrameTime);
		}
	}
}
