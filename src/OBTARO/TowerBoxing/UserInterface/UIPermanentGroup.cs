/*
 * Always-visible coin counter. The first UpdateData writes the number directly. Each later change
 * tweens the shown number from the old value to the new one and spawns a floating "+N" or "-N"
 * copy of the label. That copy drops, grows, fades out and is then destroyed.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using Tortavel.ToolKit.UserInterface;
	using System.Collections.Generic;
	using UnityEngine;	
	
	public class UIPermanentGroup : UIElementsGroup
	{
	

		[SerializeField]
		private UILabel _totalCoinsLabel;

		/// <summary>
		/// -1 means no value has been shown yet, so the first call, even with 0 coins, skips the
		/// animation.
		/// </summary>
		private int _coins = -1;

		private List<UILabel> _floatingLabels = new List<UILabel>();

		#region PUBLIC

		public void UpdateData(int coins)
		{
			if (this._coins != coins)
			{
				if (this._coins < 0)
				{
					this._totalCoinsLabel.text = coins.ToString();
				}
				else
				{
					this.PlayCoinsAnimation(this._coins, coins);
				}
				
				this._coins = coins;	
			}
		}

		#endregion
		#region PRIVATE

		private void PlayCoinsAnimation(int from, int to)
		{
			int difference = to - from;
			// The time is the difference divided by 50, clamped to 0.5–2 s: +25 gives 0.5, +75
			// gives 1.5, +500 gives 2. Any loss gives a negative time, which is raised to 0.5.
			float time = difference / 50f;
			if (time < 0.5f)
			{
				time = 0.5f;
			}
			if (time > 2f)
			{
				time = 2f;
			}
			// iTween calls UpdateCoinsLabel by name on this object at each update, so renaming
			// that method stops the label from counting.
			iTween.ValueTo(this.gameObject, iTween.Hash("from", (float)from, "to", (float)to, "time", time, "onupdate", "UpdateCoinsLabel", "onupdatetarget", this.gameObject));
			// One depth below the counter, so the floating copy draws behind it.
			this.CreateFloatingLabel(difference, this._totalCoinsLabel.depth - 1);
		}
		
		private void UpdateCoinsLabel(float newValue)
		{
			this._totalCoinsLabel.text = Mathf.RoundToInt(newValue).ToString();
		}
		
		private void CreateFloatingLabel(int value, int depth)
		{
			// UpdateData animates only on a change, so a zero difference does not reach this
			// method from there.
			if (value != 0)
			{
				UILabel label = Instantiate(this._totalCoinsLabel) as UILabel;
				label.depth = depth;
				label.transform.parent = this._totalCoinsLabel.transform.parent;
				// The copy starts flattened; the scale tween opens it to full size over 0.75 s.
				label.transform.localScale = new Vector3(1f, 0f, 0f);
				label.transform.localPosition = this._totalCoinsLabel.transform.localPosition;
				label.text = (value > 0 ? "+" : string.Empty) + value.ToString();
				this._floatingLabels.Add(label);
				
				float timer = 2.5f;
				// Over 2.5 s the copy moves 20 units down. The fade starts at 1.875 s and takes
				// 0.625 s, so both end at 2.5 s.
				TweenPosition.Begin(label.gameObject, timer, label.transform.localPosition + Vector3.down * 20f);
				TweenScale.Begin(label.gameObject, timer * 0.3f, Vector3.one);
				TweenAlpha tAlpha = TweenAlpha.Begin(label.gameObject, timer * 0.25f, 0f);
				tAlpha.delay = timer * 0.75f;
				// Every label has the same lifetime, so they finish in creation order, and
				// removing the first list entry removes the one that just faded.
				tAlpha.AddOnFinished(this.RemoveFloatingLabel);
			}
		}
		
		private void RemoveFloatingLabel()
		{
			if (this._floatingLabels.Count > 0)
			{
				Destroy(this._floatingLabels[0].gameObject);
				this._floatingLabels.RemoveAt(0);
			}
		}
		#endregion
	}
}
