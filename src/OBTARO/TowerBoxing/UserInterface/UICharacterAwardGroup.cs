/*
 * Shows the awarded character as a popup with a single OK button. Init points the preview animator
 * at the reward character's animation and starts "idle". Show and Hide toggle the preview camera
 * so it renders only while the popup is visible, and OK logs the press, hides and raises Close.
 */
using UnityEngine;
using System;

using Tortavel.ToolKit;
using Tortavel.ToolKit.UserInterface;
using OBTARO.TowerBoxing.Data;
using OBTARO.TowerBoxing.Data.GameData;

namespace OBTARO.TowerBoxing.UserInterface
{
    public class UICharacterAwardGroup : UIElementsGroup
    {
        //  --------------------------------------------------
        //  Events
        //  --------------------------------------------------
        #region Events
        public event Action Close;
        #endregion  //  Events


		/// <summary>
		/// Set in the inspector. Both are null-checked before use.
		/// </summary>
		[SerializeField]	private Camera _previewCamera;
        [SerializeField]	private tk2dSpriteAnimator _previewSpriteAnimator;
        //  --------------------------------------------------
        //  Init
        //  --------------------------------------------------
        #region Init
        public override void Init()
        {
            base.Init();
            if (_previewSpriteAnimator != null)
            {
                // Uses GetRewardCharacter's animation library and starts the "idle" clip, so the
                // preview is already playing when the group is first shown.
                _previewSpriteAnimator.Library = SimpleSingleton<GameDataManager>.Instance.GetRewardCharacter().Animation;
                _previewSpriteAnimator.Play("idle");
            }
            if (_previewCamera != null)
                _previewCamera.enabled = false;
        }
        #endregion  //  Init


        #region UI

        /// <summary>
        /// Passes the base result through unchanged. The camera is enabled after the base call, and
        /// Hide disables it after its base call.
        /// </summary>
        public override float Show()
        {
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
            // Logs the OK press, then hides, then raises Close, so subscribers run after hiding
            // has started.
            SimpleSingleton<Tortavel.ToolKit.API.APIManager>.Instance.Analytics.LogPopupButton(AnalyticsData.Popups.CharacterAward, AnalyticsData.Buttons.OK);
            Hide();
            if (Close != null)
                Close();
        }
        #endregion  //  Actions
    }
}
