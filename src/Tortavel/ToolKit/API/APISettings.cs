/*
 * Holds the keys, ids, placements and store product ids that the wrappers read, as one shared
 * SimpleSingleton. The wrappers read these values in their Setup, which UseAPI reaches through
 * Init. StoreAPIGroup reads StoreItems when a store wrapper is attached. So the setters and
 * StoreItems must be filled before the matching UseAPI call. Init runs once per wrapper, so a
 * value set after that does not reach the service.
 */
using System.Collections.Generic;

namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// Keys, ids and placements of the services, filled by the game's build setup before the
	/// wrappers are chosen.
	/// </summary>
	public class APISettings : SimpleSingleton<APISettings>
	{
		public APISettings()
		{
			// Created empty here so StoreAPIGroup can iterate it before any item is added; an
			// empty map just yields no store items.
			StoreItems = new Dictionary<StoreItemType, string>();
		}

		#region Setters
		public void SetStorePublicKey(string publicKey)
		{
			StorePublicKey = publicKey;
		}

		/// <summary>
		/// The setters only assign and check nothing, so any value never set stays null.
		/// </summary>
		public void SetTwitter(string consumerKey, string consumerSecret)
		{
			TwitterConsumerKey = consumerKey;
			TwitterConsumerSecret = consumerSecret;
		}

		public void SetFacebook(string appID, string appSecret)
		{
			FacebookAppID = appID;
			FacebookAppSecret = appSecret;
		}

		/// <summary>
		/// The bootup placement serves ChartboostWrapper.ShowBootupAd, and the interstitial
		/// placement serves ShowBetweenLevelAd.
		/// </summary>
		public void SetChartboost(string appID, string appSignature, string placementInterstitial, string placementBootup)
		{
			ChartboostAppID = appID;
			ChartboostAppSignature = appSignature;
			ChartboostPlacementInterstitial = placementInterstitial;
			ChartboostPlacementBootup = placementBootup;
		}

		public void SetUpsight(string token, string secret, string placementInterstitial, string placementBootup, string placementMoreGames)
		{
			UpsightToken = token;
			UpsightSecret = secret;
			UpsightPlacementInterstitial = placementInterstitial;
			UpsightPlacementBootup = placementBootup;
			UpsightPlacementMoreGames = placementMoreGames;
		}

		public void SetFlurry(string apiKey)
		{
			FlurryAPIKey = apiKey;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Product id of each store item type.
		/// </summary>
		public Dictionary<StoreItemType, string> StoreItems { get; private set; }
		public string StorePublicKey { get; private set; }

		public string TwitterConsumerKey { get; private set; }
		public string TwitterConsumerSecret { get; private set; }
		public string FacebookAppID { get; private set; }
		public string FacebookAppSecret { get; private set; }

		public string ChartboostAppID { get; private set; }
		public string ChartboostAppSignature { get; private set; }
		public string ChartboostPlacementInterstitial { get; private set; }
		public string ChartboostPlacementBootup { get; private set; }

		public string UpsightToken { get; private set; }
		public string UpsightSecret { get; private set; }
		public string UpsightPlacementInterstitial { get; private set; }
		public string UpsightPlacementBootup { get; private set; }
		public string UpsightPlacementMoreGames { get; private set; }

		public string FlurryAPIKey { get; private set; }
		#endregion
	}
}
