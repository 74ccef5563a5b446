/*
 * Rate-me popup with three buttons. Each one logs its choice to analytics, applies it through
 * RateMeController, hides the popup and then raises Close. Rate now opens the store link and stops
 * future prompts, ask later postpones the prompt, and never ask stops future prompts.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Data;
	using Tortavel.ToolKit;
	using Tortavel.ToolKit.API;
	using Tortavel.ToolKit.UserInterface;
	using System;
	using UnityEngine;
	
	
	public class UIRateMePopupGroup : UIElementsGroup
	{
	
		/// <summary>
		/// Raised after Hide on every button, with no data.
		/// </summary>
		public event Action Close;
		
		public void OnRateButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.RateMe, AnalyticsData.Buttons.RateNow);
			SimpleSingleton<RateMeController>.Instance.Rate();
			this.Hide();

			if (this.Close != null)
			{
				this.Close();
			}
		}
		
		public void OnAskLaterButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.RateMe, AnalyticsData.Buttons.RateLater);
			// RemindLater stamps the date and resets the event counter, so the popup waits for
			// both thresholds again.
			SimpleSingleton<RateMeController>.Instance.RemindLater();
			this.Hide();

			if (this.Close != null)
			{
				this.Close();
			}
		}
		
		public void OnNeverAskButtonClick()
		{
			SimpleSingleton<APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.RateMe, AnalyticsData.Buttons.NeverRate);
			SimpleSingleton<RateMeController>.Instance.DisableRateMePopup();
			this.Hide();

			if (this.Close != null)
			{
				this.Close();
			}
		}
	}
}
