using UnityEngine;
using Tortavel.ToolKit;

namespace OBTARO.TowerBoxing.Localisation
{
	/// <summary>
	/// Joins the game to the localisation plug-in: language switching, lookups by page, and
	/// refreshing the NGUI labels in the scene.
	/// </summary>
	public class LocalisationManager : SimpleSingleton<LocalisationManager>
	{
		public void ChangeLanguage(LanguageCode code)
		{
			Language.SwitchLanguage(code);
		}

		public string Get(string key, LocalisationPages page)
		{
			return Language.Get(key, page.ToString());
		}

		/// <summary>
		/// Only labels on active objects are found, as with Unity's FindObjectsOfType.
		/// </summary>
		public void LocalizeNGUI()
		{
			foreach (LocaliseLabel label in Object.FindObjectsOfType<LocaliseLabel>())
			{
				label.Localize(this);
			}
		}
	}
}
