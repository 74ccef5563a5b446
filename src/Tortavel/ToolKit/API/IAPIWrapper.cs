/*
 * Lists the API choices and a wrapper contract to initialize, destroy and select an API, read it
 * back, and raise an Initialized event.
 */
using System;

namespace Tortavel.ToolKit.API
{
	public enum APIs
	{
		Generic,
		AppleStoreKit,
		AppleGameCenter,
		AppleICloud,
		GoogleCheckout,
		GoogleGameServices,
		Facebook,
		Twitter,
		Email,
		Flurry,
		Chartboost,
		AdMob,
		AppleiAds,
		Upsight,
		None,
		StoreComboPlugin,
		GooglePlus
	}

	public interface IAPIWrapperInterface
	{
		event Action Initialized;
		void Init();
		void Destroy();

		void SetAPI(APIs api);
		APIs API { get;  }
	}
}
