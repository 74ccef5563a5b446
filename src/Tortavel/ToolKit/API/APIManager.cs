namespace Tortavel.ToolKit.API
{
	/// <summary>
	/// The game's one door to the services: analytics, score, social, store and interstitial ads,
	/// each served by the wrappers its UseAPI names.
	/// </summary>
	public class APIManager : SimpleSingleton<APIManager>
	{
		public APIManager()
		{
			_analytics = new AnalyticsAPIGroup();
			_score = new ScoreAPIGroup();
			_social = new SocialAPIGroup();
			_store = new StoreAPIGroup();
			_interstitialsAds = new InterstitialsAdsAPIGroup();
		}

		/// <summary>
		/// The wrapper serving the api, set to it; null for an api the toolkit has no wrapper of.
		/// </summary>
		public static IAPIWrapperInterface CreateWrapper(APIs api)
		{
			IAPIWrapperInterface wrapper = null;
			switch (api)
			{
				case APIs.AppleGameCenter: wrapper = SimpleSingleton<GameCenterWrapper>.Instance; break;
				case APIs.GoogleGameServices: wrapper = SimpleSingleton<GoogleGameServicesWrapper>.Instance; break;
				case APIs.GooglePlus: wrapper = SimpleSingleton<GooglePlusWrapper>.Instance; break;
				case APIs.Facebook: wrapper = SimpleSingleton<FacebookWrapper>.Instance; break;
				case APIs.Twitter: wrapper = SimpleSingleton<TwitterWrapper>.Instance; break;
				case APIs.StoreComboPlugin: wrapper = SimpleSingleton<StoreKitComboWrapper>.Instance; break;
				case APIs.Flurry: wrapper = SimpleSingleton<FlurryWrapper>.Instance; break;
				case APIs.Upsight: wrapper = SimpleSingleton<UpsightWrapper>.Instance; break;
				case APIs.Chartboost: wrapper = SimpleSingleton<ChartboostWrapper>.Instance; break;
			}

			if (wrapper != null) wrapper.SetAPI(api);
			return wrapper;
		}

		#region Properties
		public AnalyticsAPIGroup Analytics { get { return _analytics; } }
		public ScoreAPIGroup Score { get { return _score; } }
		public SocialAPIGroup Social { get { return _social; } }
		public StoreAPIGroup Store { get { return _store; } }
		public InterstitialsAdsAPIGroup InterstitialsAds { get { return _interstitialsAds; } }
		#endregion

		#region Fields
		private AnalyticsAPIGroup _analytics;
		private ScoreAPIGroup _score;
		private SocialAPIGroup _social;
		private StoreAPIGroup _store;
		private InterstitialsAdsAPIGroup _interstitialsAds;
		#endregion
	}
}
