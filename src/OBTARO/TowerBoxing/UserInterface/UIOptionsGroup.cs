/*
 * Options screen that sets the mute icons from the sound and music states and shows exactly one
 * language flag for the current LanguageCode.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using Tortavel.ToolKit.UserInterface;
	using UnityEngine;
	
	
	public class UIOptionsGroup : UIElementsGroup
	{

	
		[SerializeField]
		private UISprite _muteSound;
	
		[SerializeField]
		private UISprite _muteMusic;
	
		[SerializeField]
		private UISprite _enFlag;
	
		[SerializeField]
		private UISprite _deFlag;
	
		[SerializeField]
		private UISprite _frFlag;
	
		[SerializeField]
		private UISprite _itFlag;
	
		[SerializeField]
		private UISprite _esFlag;
	
		[SerializeField]
		private UISprite _ptFlag;
	
		public void UpdateMuteButtonState(bool soundState, bool musicState)
		{
			// A true state shows the "on" icon.
			this._muteSound.spriteName = soundState ? "icon_sound_on" : "icon_sound_off";
			this._muteMusic.spriteName = musicState ? "icon_music_on" : "icon_music_off";
		}
		
		public void UpdateLanguageButton(LanguageCode code)
		{
			// Every flag is hidden first, so only the one chosen below stays visible.
			this._enFlag.enabled = false;
			this._deFlag.enabled = false;
			this._frFlag.enabled = false;
			this._itFlag.enabled = false;
			this._esFlag.enabled = false;
			this._ptFlag.enabled = false;
			
			switch (code)
			{
				case LanguageCode.DE:
					this._deFlag.enabled = true;
					break;
				case LanguageCode.FR:
					this._frFlag.enabled = true;
					break;
				case LanguageCode.IT:
					this._itFlag.enabled = true;
					break;
				case LanguageCode.ES:
					this._esFlag.enabled = true;
					break;
				case LanguageCode.PT:
					this._ptFlag.enabled = true;
					break;
				case LanguageCode.EN:
				// EN and any code not listed above show the English flag.
				default:
					this._enFlag.enabled = true;
					break;
			}
		}
	}
}
