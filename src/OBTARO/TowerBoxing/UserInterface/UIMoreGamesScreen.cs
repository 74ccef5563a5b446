/*
 * Runs a panel of links to other games that has two button pairs, one pair for each store. Init
 * reads the build type from the GlobalSettings singleton, shows one pair, hides the other, and
 * then hides the whole panel. Show and Hide only switch the panel's GameObject on and off. Each
 * click handler reads its URL from GlobalSettings when clicked and opens it.
 */
using UnityEngine;
using Tortavel.ToolKit;
using OBTARO.TowerBoxing.Settings;

namespace OBTARO.TowerBoxing.UserInterface
{
	public class UIMoreGamesScreen : MonoBehaviour
	{	
		[SerializeField] private UIButton _slayingButton;

		[SerializeField] private UIButton _rampageButton;

		[SerializeField] private UIButton _slayingButtonGoogle;
		
		[SerializeField] private UIButton _rampageButtonGoogle;

		[SerializeField] private UITexture _backgroundTexture;

		[SerializeField] private string _iphoneOldBackgroundImage;
		
		[SerializeField] private string _iphone4BackgroundImage;
		
		[SerializeField] private string _iphone5BackgroundImage;
		
		[SerializeField] private string _ipadBackgroundImage;
		
		public void Init()
		{
			switch(SimpleSingleton<GlobalSettings>.Instance.BuildType)
			{
				case BuildType.GooglePlay:
					_slayingButton.gameObject.SetActive(false);
					_rampageButton.gameObject.SetActive(false);
	
					_slayingButtonGoogle.gameObject.SetActive(true);
					_rampageButtonGoogle.gameObject.SetActive(true);
					break;
				// Generic and any other value besides GooglePlay land here, so they get the
				// non-Google buttons.
				case BuildType.iOSAppStore: default:
					_slayingButton.gameObject.SetActive(true);
					_rampageButton.gameObject.SetActive(true);
	
					_slayingButtonGoogle.gameObject.SetActive(false);
					_rampageButtonGoogle.gameObject.SetActive(false);
					break;
			}
			
			// Init leaves the panel hidden, so Show must be called afterwards for it to appear.
			this.gameObject.SetActive (false);
		}

		public void Show()
		{
			this.gameObject.SetActive(true);
		}

		public void Hide()
		{
			this.gameObject.SetActive(false);
		}

		public void OnSlayingButtonClick()
		{
			Application.OpenURL(SimpleSingleton<GlobalSettings>.Instance.MoreGamesOneURL);
		}

		public void OnRoarRampageButtonClick()
		{
			Application.OpenURL(SimpleSingleton<GlobalSettings>.Instance.MoreGamesTwoURL);
		}
	}
}
