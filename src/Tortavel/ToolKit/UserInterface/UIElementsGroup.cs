namespace Tortavel.ToolKit.UserInterface
{
	/// <summary>
	/// A screen or popup run by a UIController, which also cycles it every frame.
	/// </summary>
	public class UIElementsGroup : UIElement
	{
		public virtual void Cycle(float deltaTime)
		{
		}
	}
}
