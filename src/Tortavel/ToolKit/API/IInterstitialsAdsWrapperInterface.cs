using System;

namespace Tortavel.ToolKit.API
{
	public interface IInterstitialsAdsWrapperInterface : IAPIWrapperInterface
	{
		/// <summary>
		/// Raised when an ad is dismissed or could not be shown, so play can resume.
		/// </summary>
		event Action InterstitialClosed;

		void ShowBootupAd();
		void ShowBetweenLevelAd();
		void ShowMoreGamesAd();
	}
}
