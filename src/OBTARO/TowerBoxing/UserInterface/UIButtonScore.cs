/*
 * Shows the Google Play icon on the score button in Google Play builds and the normal icon in
 * every other build, choosing once in Start.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Settings;
	using Tortavel.ToolKit;
	using UnityEngine;
	
	public class UIButtonScore : MonoBehaviour {

		[SerializeField]
		private UISprite _normalIcon;
		
		[SerializeField]
		private UISprite _googlePlayIcon;

		private void Start()
		{
			bool googlePlayBuild = SimpleSingleton<GlobalSettings>.Instance.BuildType == BuildType.GooglePlay;
			
			this._googlePlayIcon.gameObject.SetActive(googlePlayBuild);
			this._normalIcon.gameObject.SetActive(!googlePlayBuild);
		}
	}
}
