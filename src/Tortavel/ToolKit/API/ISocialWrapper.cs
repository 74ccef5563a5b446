/*
 * Social networks to target, and a sharer of text plus a link that raises started and finished
 * events.
 */
using System;

namespace Tortavel.ToolKit.API
{
	public enum SocialMedia
	{
		Facebook,
		Twitter,
		GooglePlus,
		None
	}

	public interface ISocialWrapperInterface
	{
		event Action SharingStarted;
		event Action<bool> SharingFinished;

		void Share(string text, string link);
	}
}
