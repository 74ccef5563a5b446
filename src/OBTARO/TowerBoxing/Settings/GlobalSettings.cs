/*
 * Builds the game's per-store configuration in the constructor: it sets the ad and interstitial
 * defaults, runs the shared default setup, then runs the setup for the store picked by the
 * hard-coded build type. Those setups fill the store and more-games links and push keys, store
 * items and API choices into APISettings, APIManager and RateMeController. Creating the instance
 * therefore configures those other singletons as a side effect. Afterwards everything is exposed
 * through read-only properties, since no method changes the fields later.
 */
using UnityEngine;
using System;

using Tortavel.ToolKit;
using Tortavel.ToolKit.API;
using OBTARO.TowerBoxing.UserInterface;

namespace OBTARO.TowerBoxing.Settings
{
    public class GlobalSettings : SimpleSingleton<GlobalSettings>
    {
        //  --------------------------------------------------
        //  Init
        //  --------------------------------------------------
        #region Init
        public GlobalSettings()
        {
            // Starting values only: each store setup assigns the IAP and ads flags again, so the
            // values that survive are the ones in the chosen setup.
            _IAPEnabled = false;
            _adsEnabled = true;

            // Nothing below changes these two, so the public values stay at offset 0 and interval
            // 6.
            _interstitialsLevelsOffset = 0;
            _interstitialsLevelsInterval = 6;

            // The flag is fixed to false, so the check below always runs and takes the logger out
            // of development mode.
            _developmentBuild = false;
            if (!_developmentBuild)
                ZedLogger.Instance.DisableDevelopmentMode();

            // This value alone decides which store setup runs below. It is also what
            // UICharacterAwardAndroidGroup's GooglePlayBuild compares against.
            _build = BuildType.GooglePlay;

            // Runs before the store setup so version, build number and RateMe timing are set for
            // every build type. A BuildType with no case in the switch gets only these defaults
            // and leaves the store links null.
            SetupDefaultBuild();
            switch (_build)
            {
                case BuildType.iOSAppStore:
                    SetupIOSAppStoreBuild();
                    break;

                case BuildType.GooglePlay:
                    SetupGooglePlayBuild();
                    break;
            }
        }

        /// <summary>
        /// Empty: all configuration has already happened in the constructor.
        /// </summary>
        public void Init()
        {

        }
        #endregion  //  Init


        //  --------------------------------------------------
        //  Private
        //  --------------------------------------------------
        #region Private
        private void SetupDefaultBuild()
        {
            //  Main
            _version = "1.0.3";
            // FullVersion joins these as "v1.0.3 (362)".
            _buildNumber = 362;

            //  RateMe
            RateMeController.Instance.SetEventsDelay(7);
            // The same RateMe timing applies to every store build, since both store setups leave
            // it untouched.
            RateMeController.Instance.SetDisplayDelay(TimeSpan.FromDays(1));
        }

        private void SetupGooglePlayBuild()
        {
            _IAPEnabled = false;
            _adsEnabled = true;
            // This link is reused as the rate link at the end of this method, through StoreURL.
            _storeURL = "https://play.google.com/store/apps/details?id=com.TalbeVel.TowerBoxing.gp";
            _moreGames1URL = "https://itunes.apple.com/app/id548580856?mt=8";
            _moreGames2URL = "https://itunes.apple.com/app/roar-rampage/id577745607?mt=8";

            //	Store
            APISettings.Instance.StoreItems.Add(StoreItemType.CoinsPack, "towerboxing_5000coins");
            // Registers the coins pack product id and the store public key that the shop's IAP
            // purchase later relies on.
            APISettings.Instance.SetStorePublicKey("<GOOGLE_PLAY_LICENSE_PUBLIC_KEY>");

            //	Social
            APISettings.Instance.SetTwitter("<TWITTER_CONSUMER_KEY>", "<TWITTER_CONSUMER_SECRET>");
            APISettings.Instance.SetFacebook("<FACEBOOK_APP_ID>", "<FACEBOOK_APP_SECRET>");

            //	Interstitials
            APISettings.Instance.SetChartboost("<CHARTBOOST_APP_ID_GOOGLE_PLAY>", "<CHARTBOOST_APP_SIGNATURE_GOOGLE_PLAY>", "postlevel_intersticial", "boot_up");
            APISettings.Instance.SetUpsight("<UPSIGHT_TOKEN_GOOGLE_PLAY>", "<UPSIGHT_SECRET_GOOGLE_PLAY>", "postlevel_intersticial", "boot_up", "more_games");

            //  Analytics
            APISettings.Instance.SetFlurry("<FLURRY_API_KEY_GOOGLE_PLAY>");

            // Social may choose among three APIs, including GooglePlus. Store, score and analytics
            // each name one API with OnlyFirst, while interstitials cycle between two providers.
            APIManager.Instance.Social.UseAPI(MultipleAPIUseMode.Select, APIs.Facebook, APIs.Twitter, APIs.GooglePlus);
            APIManager.Instance.Store.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.StoreComboPlugin);
            APIManager.Instance.Score.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.GoogleGameServices);
            APIManager.Instance.Analytics.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.Flurry);
            APIManager.Instance.InterstitialsAds.UseAPI(MultipleAPIUseMode.Cycle, APIs.Upsight, APIs.Chartboost);

            // Reads StoreURL, so _storeURL must be assigned earlier in this method or the rate
            // link would be null.
            RateMeController.Instance.SetRateURL(StoreURL);
        }

        private void SetupIOSAppStoreBuild()
        {
            // The iOS path sets the same fields as the Google Play setup, with the store link
            // assigned first.
            _storeURL = "https://itunes.apple.com/app/id902464591?mt=8";
            _IAPEnabled = false;
            _adsEnabled = true;
            _moreGames1URL = "https://itunes.apple.com/app/id548580856?mt=8";
            _moreGames2URL = "https://itunes.apple.com/app/roar-rampage/id577745607?mt=8";

            //	Store
            APISettings.Instance.StoreItems.Add(StoreItemType.CoinsPack, "TowerBoxing_5000Coins");
            // The iOS store gets the literal "none" instead of a license key.
            APISettings.Instance.SetStorePublicKey("none");

            //	Social
            APISettings.Instance.SetTwitter("<TWITTER_CONSUMER_KEY>", "<TWITTER_CONSUMER_SECRET>");
            APISettings.Instance.SetFacebook("<FACEBOOK_APP_ID>", "<FACEBOOK_APP_SECRET>");

            //	Interstitials
            APISettings.Instance.SetChartboost("<CHARTBOOST_APP_ID_IOS>", "<CHARTBOOST_APP_SIGNATURE_IOS>", "postlevel_intersticial", "boot_up");
            APISettings.Instance.SetUpsight("<UPSIGHT_TOKEN_IOS>", "<UPSIGHT_SECRET_IOS>", "postlevel_intersticial", "boot_up", "more_games");

            //  Analytics
            APISettings.Instance.SetFlurry("<FLURRY_API_KEY_IOS>");

            // Unlike Google Play, social offers only Facebook and Twitter, and scores go to
            // AppleGameCenter.
            APIManager.Instance.Social.UseAPI(MultipleAPIUseMode.Select, APIs.Facebook, APIs.Twitter);
            APIManager.Instance.Store.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.StoreComboPlugin);
            APIManager.Instance.Score.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.AppleGameCenter);
            APIManager.Instance.Analytics.UseAPI(MultipleAPIUseMode.OnlyFirst, APIs.Flurry);
            APIManager.Instance.InterstitialsAds.UseAPI(MultipleAPIUseMode.Cycle, APIs.Upsight, APIs.Chartboost);

            // The rate link here is a separate reviews page, not StoreURL.
            RateMeController.Instance.SetRateURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=902464591&onlyLatestVersion=true&pageNumber=0&sortOrdering=1&type=Purple+Software");
        }
        #endregion  //  Private


        #region Properties
        #region Launch
        /// <summary>
        /// Example: with version "1.0.3" and build 362, this returns "v1.0.3 (362)".
        /// </summary>
        public string FullVersion { get { return "v" + _version + " (" + _buildNumber + ")"; } }
        public string GameVersion { get { return _version; } }
        public int BuildNumber { get { return _buildNumber; } }
        public string BuildNumberString { get { return BuildNumber.ToString(); } }
        public bool DevelopmentBuild { get { return _developmentBuild; } }
        public BuildType BuildType { get { return _build; } }

        public string StoreURL { get { return _storeURL; } }
        public string MoreGamesOneURL { get { return _moreGames1URL; } }
        public string MoreGamesTwoURL { get { return _moreGames2URL; } }

        public bool IAPEnabled { get { return _IAPEnabled; } }
        public bool AdsEnabled { get { return _adsEnabled; } }

        public int InterstitialsLevelsOffset { get { return _interstitialsLevelsOffset; } }
        public int InterstitialsLevelsInterval { get { return _interstitialsLevelsInterval; } }
        #endregion  //  Launch
        #endregion  //  Properties


        #region Fields
        #region Launch
        /// <summary>
        /// Backing fields, written only by the constructor and the setup methods.
        /// </summary>
        private bool _IAPEnabled;
        private bool _adsEnabled;

        private int _interstitialsLevelsOffset;
        private int _interstitialsLevelsInterval;

        private bool _developmentBuild;

        private string _storeURL;
        private string _moreGames1URL;
        private string _moreGames2URL;

        private BuildType _build;
        private string _version;
        private int _buildNumber;
        #endregion  //  Launch
        #endregion  //  Fields
    }
}
