using System;
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Turns the game's screens, popups, buttons and custom events into analytics events. The
	/// game's enums come in as System.Enum, so the toolkit stays free of game code.
	/// </summary>
	public class AnalyticsAPIGroup : APIGroup<IAnalyticsWrapperInterface>
	{
		public void LogScreen(Enum screen)
		{
			LogEvent("Screen", "screen", screen.ToString());
		}

		public void LogButton(Enum screen, Enum button)
		{
			LogEvent("Button", "screen", screen.ToString(), "button", button.ToString());
		}

		public void LogPopup(Enum popup)
		{
			LogEvent("Popup", "popup", popup.ToString());
		}

		public void LogPopupButton(Enum popup, Enum button)
		{
			LogEvent("PopupButton", "popup", popup.ToString(), "button", button.ToString());
		}

		/// <summary>
		/// Parameters come as key, value, key, value...
		/// </summary>
		public void LogCustomEvent(Enum customEvent, params string[] parameters)
		{
			LogEvent(customEvent.ToString(), parameters);
		}

		public void LogUnlockAchievement(string achievementID)
		{
			LogEvent("UnlockAchievement", "achievement", achievementID);
		}

		private void LogEvent(string eventName, params string[] keysAndValues)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			{
				parameters[keysAndValues[i]] = keysAndValues[i + 1];
			}

			foreach (IAnalyticsWrapperInterface wrapper in Choose())
			{
				if (parameters.Count == 0)
					wrapper.LogEvent(eventName);
				else
					wrapper.LogEvent(eventName, parameters);
			}
		}
	}
}
