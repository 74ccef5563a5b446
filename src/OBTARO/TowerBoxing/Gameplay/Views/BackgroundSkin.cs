/*
 * Background skin choices Normal, Night and Snow, numbered 0 to 2.
 */
namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public enum BackgroundSkin
	{
		Normal,
		Night,
		Snow
	}
}
