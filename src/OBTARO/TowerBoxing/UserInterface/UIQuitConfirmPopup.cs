/*
 * Quit confirmation popup: Yes quits the application and No only hides the popup.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using Tortavel.ToolKit.UserInterface;
	using UnityEngine;
	
	public class UIQuitConfirmPopup : UIElementsGroup
	{
		public void OnYesButtonClick()
		{
			Application.Quit();
		}
		
		public void OnNoButtonClick()
		{
			this.Hide();
		}
	}
}
