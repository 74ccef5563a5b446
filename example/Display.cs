// What the player would see, printed after a command: the screens showing with their texts and pictures, the
// bottom of the tower with the character and the numbers while a round is on, and the scenery.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using OBTARO.TowerBoxing.Data.PlayerData;
using OBTARO.TowerBoxing.Gameplay.Models;
using OBTARO.TowerBoxing.Gameplay.Views;
using OBTARO.TowerBoxing.UserInterface;
using Tortavel.ToolKit.UserInterface;

namespace OBTARO.TowerBoxing.Example
{
	public static class Display
	{
		private static Dictionary<string, string> _screens = new Dictionary<string, string>();
		private static string _round = string.Empty;
		private static string _skin = string.Empty;

		// Prints what changed since the last time, or everything; the round only when asked for and under way.
		public static void Print(bool everything, bool round)
		{
			Dictionary<string, string> screens = new Dictionary<string, string>();
			foreach (MonoBehaviour b in Scene.Root.GetComponentsInChildren<MonoBehaviour>())
			{
				if ((b is UIElement && (bool)Scene.Get(b, "_shown")) || b is UIMoreGamesScreen)
					screens[b.name] = Contents(b.transform, true);
			}
			foreach (string name in _screens.Keys)
			{
				if (!screens.ContainsKey(name))
					Console.WriteLine("[ui] " + name + ": (hidden)");
			}
			foreach (KeyValuePair<string, string> screen in screens)
			{
				string before;
				if (everything || !_screens.TryGetValue(screen.Key, out before) || before != screen.Value)
					Console.WriteLine("[ui] " + screen.Key + ":" + screen.Value);
			}
			_screens = screens;

			string state = Scene.Get(Scene.Gameplay, "_state").ToString();
			string text = Tower() + Environment.NewLine + Round(state);
			if (everything || (round && state != "NotStarted" && text != _round))
			{
				Console.WriteLine(text);
				_round = text;
			}

			string skin = ((List<BackgroundSkinSettings>)Scene.Get(Scene.Background, "_skins"))[(int)Scene.Get(Scene.Background, "_currentSkin")].Name;
			if (everything)
				Console.WriteLine(Scenery(skin));
			else if (skin != _skin)
				Console.WriteLine("[bg] skin " + skin);
			_skin = skin;
		}

		// Texts, pictures and disabled buttons of a screen; a popup inside has a line of its own, and the floating
		// copies (the "+1" over the coins) pass by.
		private static string Contents(Transform t, bool top)
		{
			if (!top && (t.GetComponent<UIElement>() != null || t.name.EndsWith("(Clone)")))
				return string.Empty;

			StringBuilder text = new StringBuilder();
			UILabel label = t.GetComponent<UILabel>();
			if (label != null && label.enabled && label.text.Length > 0)
				text.Append(" " + t.name + "=\"" + label.text.Replace("\n", " ") + "\"");
			UISprite sprite = t.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
				text.Append(" [" + sprite.spriteName + "]");
			UIButton button = t.GetComponent<UIButton>();
			if (button != null && !button.isEnabled)
				text.Append(" (" + t.name + " disabled)");
			foreach (Transform child in t)
			{
				if (child.gameObject.activeSelf)
					text.Append(Contents(child, false));
			}
			return text.ToString();
		}

		// The lowest five floors bottom-up. A balcony kills a character on its side; a coin is taken from its side.
		private static string Tower()
		{
			StringBuilder text = new StringBuilder("[tower]");
			int floor = 0;
			foreach (Block block in ((Building)Scene.Get(Scene.Gameplay, "_building")).Blocks)
			{
				if (floor == 5)
					break;
				List<string> parts = new List<string>();
				if (block.Type != BlockType.Generic)
					parts.Add(block.Type.ToString().ToLowerInvariant() + " " + Scene.Get(block, "_hits") + "/" + Scene.Get(block, "_maxHits"));
				if (block.HasBalcony)
					parts.Add("balcony " + Side(-block.Direction));
				if (block.HasCoin)
					parts.Add("coin " + Side(block.Direction));
				text.Append((floor > 0 ? " |" : string.Empty) + " " + floor++ + ": " + (parts.Count > 0 ? string.Join(", ", parts) : "-"));
			}
			return text.ToString();
		}

		private static string Round(string state)
		{
			Character character = (Character)Scene.Get(Scene.Gameplay, "_character");
			tk2dSpriteAnimator animator = (tk2dSpriteAnimator)Scene.Get(Scene.Get(Scene.Gameplay, "_characterView"), "_animator");
			int bar = Mathf.RoundToInt(character.TimerBar * 10f);
			PlayerDataManager player = PlayerDataManager.Instance;
			return "[round] " + state + " | you " + Side(character.Direction) + " (" + animator.Library.name + " " + animator.CurrentClip.name + ") | score " + character.Score
				+ " | level " + character.Level + " | time [" + new string('#', bar) + new string('.', 10 - bar) + "] | coins " + player.CoinsBalance
				+ " | best " + player.BestScore + " | total " + player.TotalScore;
		}

		private static string Side(int direction)
		{
			return direction > 0 ? "left" : "right";
		}

		// Sprite names with x positions of the clouds, the monster and the drive-bys; the stars, snow and fire.
		private static string Scenery(string skin)
		{
			StringBuilder text = new StringBuilder("[bg] skin " + skin);
			foreach (BaseView view in Scene.Background.GetComponentsInChildren<BaseView>())
			{
				if (view is CloudView || view is GodzillaView || view is DriveByView)
					text.Append(" | " + view.GetComponent<tk2dBaseSprite>().CurrentSprite.name + (view is DriveByView ? view.GetType().Name : string.Empty)
						+ "@" + view.transform.localPosition.x.ToString("0.0", CultureInfo.InvariantCulture));
				else if (view is StarsView)
					text.Append(" | " + view.transform.childCount + " stars");
				else if (view is FireView)
					text.Append(" | fire " + view.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
				else if (view is SnowMachineView)
				{
					int falling = 0;
					foreach (tk2dBaseSprite flake in view.GetComponentsInChildren<tk2dBaseSprite>())
						falling += flake.renderer.enabled ? 1 : 0;
					text.Append(" | " + falling + " snowflakes");
				}
			}
			return text.ToString();
		}
	}
}
