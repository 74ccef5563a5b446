/*
 * Forwards show requests to the chosen ad wrappers and passes each wrapper's InterstitialClosed
 * out as the group's own.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Full-screen ads. InterstitialOpened is raised before the wrapper is asked to show, so it
	/// always comes before the wrapper's InterstitialClosed.
	/// </summary>
	public class InterstitialsAdsAPIGroup : APIGroup<IInterstitialsAdsWrapperInterface>
	{
		public event Action InterstitialOpened;
		public event Action InterstitialClosed;

		public void ShowBootupAd()
		{
			Show(wrapper => wrapper.ShowBootupAd());
		}

		public void ShowBetweenLevelAd()
		{
			Show(wrapper => wrapper.ShowBetweenLevelAd());
		}

		public void ShowMoreGamesAd()
		{
			Show(wrapper => wrapper.ShowMoreGamesAd());
		}

		private void Show(Action<IInterstitialsAdsWrapperInterface> show)
		{
			// With no wrappers chosen nothing is raised; in All mode with two wrappers
			// InterstitialOpened fires twice, once before each show.
			foreach (IInterstitialsAdsWrapperInterface wrapper in Choose())
			{
				if (InterstitialOpened != null) InterstitialOpened();
				show(wrapper);
			}
		}

		#region Event Listeners
		protected override void AttachWrapper(IInterstitialsAdsWrapperInterface wrapper)
		{
			wrapper.InterstitialClosed += OnInterstitialClosed;
		}

		/// <summary>
		/// UseAPI calls this for each old wrapper before the list is replaced, so a wrapper chosen
		/// again is not subscribed twice.
		/// </summary>
		protected override void DetachWrapper(IInterstitialsAdsWrapperInterface wrapper)
		{
			wrapper.InterstitialClosed -= OnInterstitialClosed;
		}

		private void OnInterstitialClosed()
		{
			if (InterstitialClosed != null) InterstitialClosed();
		}
		#endregion
	}
}
