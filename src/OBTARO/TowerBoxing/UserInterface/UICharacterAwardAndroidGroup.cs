/*
 * Shows the awarded character as a popup, with an idle animation rendered through a preview camera
 * that is on only while the group is visible. Init loads the reward character's animation and
 * turns the camera off. Show and Hide wrap the base behaviour and toggle the camera. Each of the
 * three buttons logs its press, may act on RateMeController, hides the popup and raises Close.
 */
using UnityEngine;
using System;

using Tortavel.ToolKit;
using Tortavel.ToolKit.UserInterface;
using OBTARO.TowerBoxing.Data;
using OBTARO.TowerBoxing.Data.GameData;

namespace OBTARO.TowerBoxing.UserInterface
{
    public class UICharacterAwardAndroidGroup : UIElementsGroup
    {
        //  --------------------------------------------------
        //  Events
        //  --------------------------------------------------
        #region Events
        public event Action Close;
        #endregion  //  Events


        //  --------------------------------------------------
        //  Init
        //  --------------------------------------------------
        #region Init
        public override void Init()
        {
            base.Init();
            // Both serialized references are null-checked, so the group still works if either is
            // left unassigned.
            if (_previewSpriteAnimator != null)
            {
                // Uses whatever GetRewardCharacter returns, so the preview always matches the
                // character being awarded at Init time.
                _previewSpriteAnimator.Library = SimpleSingleton<GameDataManager>.Instance.GetRewardCharacter().Animation;
                _previewSpriteAnimator.Play("idle");
            }
            // Off at start so the preview does not render while the popup is hidden.
            if (_previewCamera != null)
                _previewCamera.enabled = false;
        }
        #endregion  //  Init


        #region UI
        public override float Show()
        {
            // The base result is returned unchanged. The camera is switched on only after the base
            // Show has run.
            float ret = base.Show();
            if (_previewCamera != null)
                _previewCamera.enabled = true;
            return ret;
        }

        public override float Hide()
        {
            float ret = base.Hide();
            if (_previewCamera != null)
                _previewCamera.enabled = false;
            return ret;
        }
        #endregion

        //  --------------------------------------------------
        //  Actions
        //  --------------------------------------------------
        #region Actions
        public void OnOKButtonClick()
        {
            SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.CharacterAward, AnalyticsData.Buttons.OK);
            // Close is raised after Hide, so subscribers run once hiding has started.
            Hide();
            if (Close != null)
                Close();
        }

        public void OnRateButtonClick()
        {
            SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.CharacterAward, AnalyticsData.Buttons.RateNow);
            // Opens rating before hiding. The Never button instead calls DisableRateMePopup before
            // hiding.
            SimpleSingleton<RateMeController>.Instance.Rate();
            Hide();
            if (Close != null)
                Close();
        }

        public void OnNeverAskButtonClick()
        {
            SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.CharacterAward, AnalyticsData.Buttons.NeverRate);
            SimpleSingleton<RateMeController>.Instance.DisableRateMePopup();
            Hide();
            if (Close != null)
                Close();
        }
        #endregion  //  Actions

		/// <summary>
		/// True only when GlobalSettings holds BuildType.GooglePlay, which its constructor
		/// hard-codes.
		/// </summary>
		bool GooglePlayBuild { get { return Tortavel.ToolKit.SimpleSingleton<OBTARO.TowerBoxing.Settings.GlobalSettings>.Instance.BuildType == OBTARO.TowerBoxing.Settings.BuildType.GooglePlay; } }
		[SerializeField]	private Camera _previewCamera;
        [SerializeField]	private tk2dSpriteAnimator _previewSpriteAnimator;
    }
}
