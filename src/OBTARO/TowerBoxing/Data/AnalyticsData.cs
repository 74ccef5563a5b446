/*
 * Groups the names used to label analytics reports (screens, popups, buttons and custom events),
 * each as a nested enum inside an otherwise empty class.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Data{
	public class AnalyticsData {
		public enum Screens{ MainMenu, Gameplay, GameOver, Shop, Options, Credits, MoreGames }
		public enum Popups{ RateMe, CharacterAward }
		public enum Buttons{ Start, Score, Shop, MoreGames, Options, MuteSound, MuteMusic, 
			Back, Buy, Select, RateNow, RateLater, NeverRate, OK, Credits, ChangeLanguage,
			TwitterScoreShare, FacebookScoreShare, AndroidBackButton, GooglePlusScoreShare }
		public enum CustomEvents{ PurchaseCharacter, SelectCharacter, ShareScore, GameOver, StartCoinsPurchase, FinishCoinsPurchase }
	}
}
