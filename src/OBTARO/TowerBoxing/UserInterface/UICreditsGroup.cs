/*
 * Shows the full version string and scrolls the credits content upward while the group is visible.
 * Init works out the wrap limit once. Show puts the content back at 0 and starts scrolling, Hide
 * stops it, and Cycle moves it each frame.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using OBTARO.TowerBoxing.Settings;
	using Tortavel.ToolKit;
	using Tortavel.ToolKit.UserInterface;
	using UnityEngine;
	
	
	public class UICreditsGroup : UIElementsGroup
	{
	
		[SerializeField]
		private UIScrollView _scrollView;
	
		[SerializeField]
		private Transform _scrollContent;
	
		[SerializeField]
		private UILabel _versionLabel;

		private bool _scroll;

		private float _scrollLimit;

		public override void Init()
		{
			base.Init();
			
			// The limit is the content height plus 55% of the panel height; for content 400 high
			// in a 200 panel it is 510.
			this._scrollLimit = NGUIMath.CalculateRelativeWidgetBounds(this._scrollContent).size.y + (this._scrollView.panel.height * 0.55f);
			
			this._versionLabel.text = SimpleSingleton<GlobalSettings>.Instance.FullVersion;
		}

		public override void Cycle(float deltaTime)
		{
			base.Cycle (deltaTime);

			if (this._scroll)
			{
				Vector3 localPosition = this._scrollContent.transform.localPosition;
				// The content moves up at 8 units per second, independent of frame rate.
				localPosition.y += 8f * deltaTime;
				if (localPosition.y > this._scrollLimit)
				{
					// Once past the top, the content restarts 55% of the panel height below the
					// origin, so it enters again from the bottom.
					localPosition.y = -this._scrollView.panel.height * 0.55f;
				}
				this._scrollContent.transform.localPosition = localPosition;
			}
		}

		public override float Show()
		{
			float result = base.Show();
			
			this._scroll = true;
			
			Vector3 localPosition = this._scrollContent.transform.localPosition;
			localPosition.y = 0f;
			this._scrollContent.transform.localPosition = localPosition;
			
			return result;
		}

		public override float Hide()
		{
			float result = base.Hide();
			
			this._scroll = false;

			return result;
		}
	}
}
