/*
 * Switches one share button between its states: clickable, in progress, succeeded or failed.
 * UpdateState returns it to idle, or hides everything when disabled. SetInProcess and SetResult
 * then move it forward while a share runs.
 */
namespace OBTARO.TowerBoxing.UserInterface
{
	using UnityEngine;
	
	public class UIButtonShare : MonoBehaviour {
		
		[SerializeField]
		private UIButton _button;
		
		[SerializeField]
		private UISprite _successIcon;
		
		[SerializeField]
		private UISprite _failureIcon;
		
		[SerializeField]
		private UILabel _inProgressIcon;
		
		private bool _enabled = true;
		
		public bool Enabled
		{
			get
			{
				return this._enabled;
			}
		}

		public void UpdateState(bool enabled)
		{
			this._enabled = enabled;
			
			this._button.gameObject.SetActive(this._enabled);
			this._successIcon.gameObject.SetActive(false);
			this._failureIcon.gameObject.SetActive(false);
			this._inProgressIcon.gameObject.SetActive(false);
			
			// The button's Collider2D is switched back on each time it is enabled; if the object
			// has none, GetComponent returns null and the next line throws.
			if (this._enabled)
			{
				Collider2D _collider = this._button.gameObject.GetComponent<Collider2D>();
				_collider.enabled = true;
			}
		}

		public void SetWidth(int width)
		{
			// The width goes to the UISprite on the button's own object.
			this._button.GetComponent<UISprite>().width = width;
		}

		public void SetInProcess()
		{
			this._button.gameObject.SetActive(false);
			this._inProgressIcon.gameObject.SetActive(true);
		}
		
		public void SetResult(bool success)
		{
			this._button.gameObject.SetActive(false);
			this._inProgressIcon.gameObject.SetActive(false);
			this._successIcon.gameObject.SetActive(success);
			this._failureIcon.gameObject.SetActive(!success);
		}		
	}
}
