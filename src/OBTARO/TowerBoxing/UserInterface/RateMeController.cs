/*
 * Decides when to ask the player to rate the game and stores the answer through PlayerDataManager.
 * The event threshold, the minimum time gap and the store link are set from outside with the three
 * setters. Game code adds events with RegisterEvent, and ShouldDisplayPopup combines the opt-out
 * flag, the event counter and the time since the stored date. DisplayPopup and RemindLater stamp
 * the date and reset the counter, so both thresholds must be met again. Rate and
 * DisableRateMePopup turn the prompt off and save.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Data.PlayerData;
	using Tortavel.ToolKit;
	using System;
	using UnityEngine;
	
	
	public class RateMeController : SimpleSingleton<RateMeController>
	{
	
		private int _eventsDelay;
		
		/// <summary>
		/// With the default of zero, any positive time since the stored date passes the check.
		/// </summary>
		private TimeSpan _displayDelay = TimeSpan.FromSeconds(0);
		
		private string _rateURL = string.Empty;
		
		public void SetEventsDelay(int delay)
		{
			this._eventsDelay = delay;
		}
		
		public void SetDisplayDelay(TimeSpan delay)
		{
			this._displayDelay = delay;
		}
		
		public void SetRateURL(string rateURL)
		{
			this._rateURL = rateURL;
		}
		
		public void RegisterEvent()
		{
			SimpleSingleton<PlayerDataManager>.Instance.RegisterRateMeEvent();
		}
		
		public void Rate()
		{
			Application.OpenURL(this._rateURL);
			
			this.DisableRateMePopup();
		}
		
		public void RemindLater()
		{
			this.RegisterDateAndResetCounter();
			
			SimpleSingleton<PlayerDataManager>.Instance.Save();
		}
		
		public void DisableRateMePopup()
		{
			SimpleSingleton<PlayerDataManager>.Instance.DontDisplayRateMePopup();
			
			SimpleSingleton<PlayerDataManager>.Instance.Save();
		}
		
		public bool ShouldDisplayPopup()
		{
			if (!SimpleSingleton<PlayerDataManager>.Instance.DisplayRateMePopup)
			{
				return false;
			}
			
			int rateMeEventsCounter = SimpleSingleton<PlayerDataManager>.Instance.GetRateMeEventsCounter();
			
			DateTime rateMeDisplayDate = SimpleSingleton<PlayerDataManager>.Instance.GetRateMeDisplayDate();
			
			// Example: with _eventsDelay 5, counter 5 and _displayDelay 3 days, the popup is due
			// only once more than 3 days have passed since the stored UTC date.
			if (rateMeEventsCounter >= this._eventsDelay)
			{
				TimeSpan timeDelay = (DateTime.UtcNow - rateMeDisplayDate);
				
				if (timeDelay > this._displayDelay)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Ignores the event counter; any score under 100 returns false no matter how old the date
		/// is.
		/// </summary>
		public bool PopupWasDisplayedLongTimeAgo(int score)
		{
			if (score < 100)
			{
			    return false;
			}
			DateTime rateMeDisplayDate = SimpleSingleton<PlayerDataManager>.Instance.GetRateMeDisplayDate();
			TimeSpan timeDelay = (DateTime.UtcNow - rateMeDisplayDate);
			if (timeDelay > this._displayDelay)
			{
			    return true;
			}
			return false;
		}

		public bool PopupWasDisplayed() 
		{
			return SimpleSingleton<PlayerDataManager>.Instance.RateMePopupDisplayed;
		}
		
		private void RegisterDateAndResetCounter()
		{
			SimpleSingleton<PlayerDataManager>.Instance.RegisterRateMeDate();
			SimpleSingleton<PlayerDataManager>.Instance.ResetRateMeEventsCounter();
		}
		
		public void DisplayPopup()
		{
			// The date and counter change here but are not saved; RemindLater runs the same step
			// and then saves.
			this.RegisterDateAndResetCounter();
		}
	}
}
