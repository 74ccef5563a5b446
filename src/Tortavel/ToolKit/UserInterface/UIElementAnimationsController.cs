using UnityEngine;

namespace Tortavel.ToolKit.UserInterface
{
	/// <summary>
	/// An element that also pops up from nothing to its own scale while it fades in.
	/// </summary>
	public class UIElementAnimationsController : UIElement
	{
		private Vector3 _scale = Vector3.one;

		public override void Init()
		{
			_scale = transform.localScale;
			base.Init();
		}

		public override float Show()
		{
			float time = base.Show();
			if (time > 0f)
			{
				transform.localScale = Vector3.zero;
				TweenScale.Begin(gameObject, time, _scale);
			}

			return time;
		}
	}
}
