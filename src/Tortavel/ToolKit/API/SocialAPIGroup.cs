/*
 * Sends shares to the social wrappers and forwards their start and finish events as the group's
 * own.
 */
using System;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Sharing on the social networks; in Select mode the SocialMedia given picks the network.
	/// </summary>
	public class SocialAPIGroup : APIGroup<ISocialWrapperInterface>
	{
		public event Action SharingStarted;
		public event Action<bool> SharingFinished;

		public void Share(string text, string link, SocialMedia media)
		{
			// In Select mode, Facebook, Twitter and GooglePlus pick the wrapper chosen for that
			// api; None, or an api not chosen, sends nothing. Other modes ignore the media.
			foreach (ISocialWrapperInterface wrapper in Choose(media)) wrapper.Share(text, link);
		}

		#region Event Listeners
		protected override void AttachWrapper(ISocialWrapperInterface wrapper)
		{
			wrapper.SharingStarted += OnSharingStarted;
			wrapper.SharingFinished += OnSharingFinished;
		}

		protected override void DetachWrapper(ISocialWrapperInterface wrapper)
		{
			wrapper.SharingStarted -= OnSharingStarted;
			wrapper.SharingFinished -= OnSharingFinished;
		}

		private void OnSharingStarted()
		{
			if (SharingStarted != null) SharingStarted();
		}

		private void OnSharingFinished(bool result)
		{
			if (SharingFinished != null) SharingFinished(result);
		}
		#endregion
	}
}
