/*
 * Holds the identifier strings for one leaderboard and nineteen achievements. They are assigned
 * once in the constructor and exposed through getters with no setters, so the values stay fixed
 * for the life of the instance. Unlike GlobalSettings, nothing here depends on the build type, so
 * Google Play and iOS builds read the same strings.
 */
using Tortavel.ToolKit;
using OBTARO.TowerBoxing.Settings;

namespace OBTARO.TowerBoxing.Settings
{
    /// <summary>
    /// A singleton like GlobalSettings, but with no setup calls into other singletons.
    /// </summary>
    public class ScoreSettings : SimpleSingleton<ScoreSettings>
    {
        //  --------------------------------------------------
        //  Init
        //  --------------------------------------------------
        #region Init
        public ScoreSettings()
        {
            // The leaderboard id and every achievement id are fixed literals. Changing one means
            // editing this constructor, because there is no per-store switch.
            _leaderboardBest					= "<LEADERBOARD_BEST_ID>";

            // Achievement ids follow, one per field, in the same order as the properties and field
            // declarations below.
            _achievementTotalDestruction		= "<ACHIEVEMENT_TOTAL_DESTRUCTION_ID>";
            _achievementVegetarian				= "<ACHIEVEMENT_VEGETARIAN_ID>";
            _achievementNatureBoy				= "<ACHIEVEMENT_NATURE_BOY_ID>";
            _achievementDamselinDistress		= "<ACHIEVEMENT_DAMSEL_IN_DISTRESS_ID>";
            _achievementSweetTooth				= "<ACHIEVEMENT_SWEET_TOOTH_ID>";
            _achievementiSmash					= "<ACHIEVEMENT_ISMASH_ID>";
            _achievementDestrucdroid			= "<ACHIEVEMENT_DESTRUCDROID_ID>";
            _achievementHeretic					= "<ACHIEVEMENT_HERETIC_ID>";
            _achievementNomoreBirdGames			= "<ACHIEVEMENT_NO_MORE_BIRD_GAMES_ID>";
            _achievementHighSociety				= "<ACHIEVEMENT_HIGH_SOCIETY_ID>";
            _achievementTankBuster				= "<ACHIEVEMENT_TANK_BUSTER_ID>";
            // Beginner, Intermediate, Pro and God are separate identifiers. Nothing in this class
            // links them or orders them.
            _achievementBeginner				= "<ACHIEVEMENT_BEGINNER_ID>";
            _achievementIntermediate			= "<ACHIEVEMENT_INTERMEDIATE_ID>";
            _achievementPro						= "<ACHIEVEMENT_PRO_ID>";
            _achievementGod						= "<ACHIEVEMENT_GOD_ID>";
            _achievementShopaholic				= "<ACHIEVEMENT_SHOPAHOLIC_ID>";
            _achievementKamikaze				= "<ACHIEVEMENT_KAMIKAZE_ID>";
            _achievementRockefeller				= "<ACHIEVEMENT_ROCKEFELLER_ID>";
            // Noob is the last assignment and is the nineteenth achievement id.
            _achievementNoob					= "<ACHIEVEMENT_NOOB_ID>";
        }
        #endregion  //  Init


        #region Properties
        //	Leaderboard
        public string LeaderboardBest { get { return _leaderboardBest; } }

        //	Achievements
        public string AchievementTotalDestruction { get { return _achievementTotalDestruction; } }
        /// <summary>
        /// Property names keep the field spellings as they stand, such as DamselinDistress, iSmash
        /// and NomoreBirdGames, so callers must use those exact names.
        /// </summary>
        public string AchievementVegetarian { get { return _achievementVegetarian; } }
        public string AchievementNatureBoy { get { return _achievementNatureBoy; } }
        public string AchievementDamselinDistress { get { return _achievementDamselinDistress; } }
        public string AchievementSweetTooth { get { return _achievementSweetTooth; } }
        public string AchievementiSmash { get { return _achievementiSmash; } }
        public string AchievementDestrucdroid { get { return _achievementDestrucdroid; } }
        public string AchievementHeretic { get { return _achievementHeretic; } }
        public string AchievementNomoreBirdGames { get { return _achievementNomoreBirdGames; } }
        public string AchievementHighSociety { get { return _achievementHighSociety; } }
        public string AchievementTankBuster { get { return _achievementTankBuster; } }
        public string AchievementBeginner { get { return _achievementBeginner; } }
        public string AchievementIntermediate { get { return _achievementIntermediate; } }
        public string AchievementPro { get { return _achievementPro; } }
        public string AchievementGod { get { return _achievementGod; } }
        public string AchievementShopaholic { get { return _achievementShopaholic; } }
        public string AchievementKamikaze { get { return _achievementKamikaze; } }
        public string AchievementRockefeller { get { return _achievementRockefeller; } }
        public string AchievementNoob { get { return _achievementNoob; } }
        #endregion  //  Properties


        #region Fields
        //	Leaderboard
        string _leaderboardBest;

        //	Achievements
        string _achievementTotalDestruction;
        /// <summary>
        /// No field is readonly, but only the constructor assigns any of them.
        /// </summary>
        string _achievementVegetarian;
        string _achievementNatureBoy;
        string _achievementDamselinDistress;
        string _achievementSweetTooth;
        string _achievementiSmash;
        string _achievementDestrucdroid;
        string _achievementHeretic;
        string _achievementNomoreBirdGames;
        string _achievementHighSociety;
        string _achievementTankBuster;
        string _achievementBeginner;
        string _achievementIntermediate;
        string _achievementPro;
        string _achievementGod;
        string _achievementShopaholic;
        string _achievementKamikaze;
        string _achievementRockefeller;
        string _achievementNoob;
        #endregion  //  Fields
    }
}
