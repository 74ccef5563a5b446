/*
 * In-game HUD that shows the timer bar, the score and the mute buttons, plus a "Level N" label.
 * ShowLevelUp plays the label's show animation and schedules a hide for one second after it ends.
 * A pending hide is stopped first, so a quick second level-up is not hidden early by the first
 * one's timer.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using Tortavel.ToolKit.UserInterface;
	using System.Collections;
	using UnityEngine;
	
	
	public class UIGameplayGroup : UIElementsGroup
	{
	
		[SerializeField]
		private UITimerBar _timerBar;
	
		[SerializeField]
		private UIButton _muteSoundButton;
	
		[SerializeField]
		private UIButton _muteMusicButton;

		[SerializeField]
		private UILabel _scoreLabel;
		
		[SerializeField]
		private UILabel _levelLabel;
		
		[SerializeField]
		private UIElementAnimationsController _levelLabelAnimation;

		/// <summary>
		/// Holds the running hide coroutine so a later level-up can stop it.
		/// </summary>
		private IEnumerator _hideLevelLabelRoutine;
		

		public override void Init()
		{
			base.Init();
			
			this._levelLabelAnimation.Init();
		}

		public void UpdateData(float timer, int score)
		{
			this._timerBar.UpdateValue(timer);
			this._scoreLabel.text = score.ToString();
		}
		
		public void ShowLevelUp(int level)
		{
			this._levelLabel.text = "Level " + level.ToString();
			
			float delay = this._levelLabelAnimation.Show();
			
			if (this._hideLevelLabelRoutine != null)
			{
				this.StopCoroutine(this._hideLevelLabelRoutine);
			}
			
			// Example: a show animation of 0.4 s hides the label 1.4 s later.
			this._hideLevelLabelRoutine = this.HideLevelLabel(delay + 1f);
			this.StartCoroutine(this._hideLevelLabelRoutine);
		}
		
		public void UpdateMuteButtonState(bool soundState, bool musicState)
		{
			// The sprite names must exist in the button's atlas; true shows the "on" sprite.
			this._muteSoundButton.normalSprite = soundState ? "button_sound_on" : "button_sound_off";
			this._muteMusicButton.normalSprite = musicState ? "btn_music_on" : "btn_music_off";
		}
		
		public IEnumerator HideLevelLabel(float delay)
		{
			yield return new WaitForSeconds(delay);
			this._levelLabelAnimation.Hide();
		}
	}
}
