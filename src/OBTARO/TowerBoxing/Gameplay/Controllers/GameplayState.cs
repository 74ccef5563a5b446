/*
 * Internal game states NotStarted, Prepared, Playing and GameOver, numbered 0 to 3.
 */
namespace OBTARO.TowerBoxing.Gameplay.Controllers
{
	internal enum GameplayState
	{
		NotStarted,
		Prepared,
		Playing,
		GameOver
	}
}
