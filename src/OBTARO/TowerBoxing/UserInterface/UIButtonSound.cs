/*
 * Plays a click sound when this object receives OnClick, using the play-button sound when
 * _playButton is set.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using Tortavel.ToolKit;
	using UnityEngine;
	
	public class UIButtonSound : MonoBehaviour
	{
		[SerializeField]
		private bool _playButton;
	
		private void OnClick()
		{
			if (this._playButton)
			{
				MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundGUIClickPlay);
			}
			else
			{
				MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundGUIClick);
			}
		}
	}
}
