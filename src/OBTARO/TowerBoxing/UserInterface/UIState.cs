/*
 * User interface screens or modes, nine values numbered 0 to 8.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	public enum UIState
	{
		MainMenu,
		Game,
		Shop,
		Options,
		Credits,
		GameOver,
		RateMe,
		CharacterAward,
		QuitConfirm
	}
}
