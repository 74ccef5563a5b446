/*
 * Four directions, Up, Down, Left and Right, numbered 0 to 3.
 */
namespace Tortavel.ToolKit.UserInterface
{
	public enum MoveDirection
	{
		Up,
		Down,
		Left,
		Right
	}
}
