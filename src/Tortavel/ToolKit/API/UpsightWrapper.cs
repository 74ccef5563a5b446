/*
 * Connects the game to the Upsight ad service for three placements: bootup, between-level
 * interstitial and more-games. The placement IDs, token and secret all come from the shared
 * APISettings singleton. Setup sets the log level, initialises Upsight and reports an app open.
 * Cache methods preload a placement's content, and Show methods send a content request for the
 * same placement ID. Handlers attached in CreateEventListeners log each Upsight callback. Both a
 * dismissed ad and a failed content request raise InterstitialClosed, so callers waiting on an ad
 * can resume either way.
 */
using System;

namespace Tortavel.ToolKit.API
{
    /// <summary>
    ///	Upsight Wrapper
    /// </summary>
    public class UpsightWrapper : APIWrapper<UpsightWrapper>, IInterstitialsAdsWrapperInterface
	{

        #region Events
        
        /// <summary>
        /// Raised on dismissal and on a failed content request. It carries no placement or reason,
        /// so subscribers cannot tell which placement ended or whether it failed.
        /// </summary>
        public event Action InterstitialClosed;

        #endregion


        #region Init

        public UpsightWrapper()
        {
        }

		protected override void Setup ()
		{
			Upsight.setLogLevel(UpsightLogLevel.Product);
			// Initialisation comes before RegisterOpen, so the app-open request below is sent only
			// after Upsight has the token and secret.
			Upsight.init (SimpleSingleton<APISettings>.Instance.UpsightToken, SimpleSingleton<APISettings>.Instance.UpsightSecret, null);
            RegisterOpen();
		}
		
		#endregion

		#region Wrapper Methods


        /// <summary>
        /// Preloads the bootup placement; ShowBootupAd later requests the same placement ID from
        /// APISettings.
        /// </summary>
        public void CacheBootupAd()
        {
            Upsight.preloadContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementBootup, null);
        }

        public void CacheBetweenLevelAd()
        {
            Upsight.preloadContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementInterstitial, null);
        }

        public void CacheMoreGamesAd()
        {
            Upsight.preloadContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementMoreGames, null);
        }

        public void ShowBootupAd()
        {
            Upsight.sendContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementBootup, true, true, null);
        }

        public void ShowBetweenLevelAd()
        {
            Upsight.sendContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementInterstitial, true, true, null);
        }

        public void ShowMoreGamesAd()
        {
            Upsight.sendContentRequest(SimpleSingleton<APISettings>.Instance.UpsightPlacementMoreGames, true, true, null);
        }

		/// <summary>
		/// Public, so it can be called again outside Setup to report another app open.
		/// </summary>
		public void RegisterOpen ()
		{
			Upsight.requestAppOpen();
		} 
		

		#endregion

		#region Event Listeners


		protected override void CreateEventListeners ()
		{
			// UpsightManager events are static, so each handler added here must have a matching
			// removal in RemoveEventListeners, or it stays attached after the wrapper is torn
			// down.
			UpsightManager.contentWillDisplayEvent += contentWillDisplayEvent;
			UpsightManager.contentDidDisplayEvent +=  contentDidDisplayEvent;
			UpsightManager.contentRequestLoadedEvent += contentRequestLoadedEvent;
			UpsightManager.contentRequestFailedEvent += contentRequestFailedEvent;
			
			UpsightManager.contentPreloadSucceededEvent += contentPreloadSucceededEvent;
			UpsightManager.contentPreloadFailedEvent += contentPreloadFailedEvent;
			UpsightManager.contentDismissedEvent += contentDismissedEvent;
		}
		

		/// <summary>
		/// Detaches exactly the seven handlers attached in CreateEventListeners. Keep both lists in
		/// step when adding a callback.
		/// </summary>
		protected override void RemoveEventListeners ()
		{
			UpsightManager.contentWillDisplayEvent -= contentWillDisplayEvent;
			UpsightManager.contentDidDisplayEvent -=  contentDidDisplayEvent;
			UpsightManager.contentRequestLoadedEvent -= contentRequestLoadedEvent;
			UpsightManager.contentRequestFailedEvent -= contentRequestFailedEvent;
			
			UpsightManager.contentPreloadSucceededEvent -= contentPreloadSucceededEvent;
			UpsightManager.contentPreloadFailedEvent -= contentPreloadFailedEvent;
			UpsightManager.contentDismissedEvent -= contentDismissedEvent;
		}
		

		private void contentWillDisplayEvent( string placementID )
		{
			ZedLogger.Log( "contentWillDisplayEvent: " + placementID, LoggerContext.General );
		}
		
		private void contentDidDisplayEvent( string placementID )
		{
			ZedLogger.Log( "contentDidDisplay: " + placementID, LoggerContext.General );
		}
		
		private void contentRequestLoadedEvent( string placement )
		{
			ZedLogger.Log( "contentRequestLoadedEvent: " + placement, LoggerContext.General );
		}

		
		void contentRequestFailedEvent( string placement, string error )
		{
			ZedLogger.Log( string.Format( "contentRequestFailedEvent. placement: {0}, error: {1}", placement, error ), LoggerContext.General );

            //Ad closed event should also be called if fetching ad failed, so not to block gameplay
            if (InterstitialClosed != null)
            {
                InterstitialClosed();
            }
		}
		

		private void contentPreloadSucceededEvent( string placement )
		{
			ZedLogger.Log( "contentPreloadSucceededEvent: " + placement, LoggerContext.General );
		}


		/// <summary>
		/// A failed preload only logs. It does not raise InterstitialClosed, so code waiting on
		/// that event is released only by a failed content request or a dismissal.
		/// </summary>
		void contentPreloadFailedEvent( string placement, string error )
		{
			ZedLogger.Log( string.Format( "contentPreloadFailedEvent. placement: {0}, error: {1}", placement, error ), LoggerContext.General );
		} 


		private void contentDismissedEvent( string placement, string dismissType )
		{
            ZedLogger.Log(string.Format("contentDismissedEvent. placement: {0}, dismissType: {1}", placement, dismissType), LoggerContext.General);

            // The null check skips the raise when nothing has subscribed, matching the guard in
            // the content-request failure handler.
            if (InterstitialClosed != null)
            {
                InterstitialClosed();
            }
		}

		#endregion

	}
}
