using System.Collections;
using UnityEngine;

namespace Tortavel.ToolKit.UserInterface
{
	/// <summary>
	/// A piece of UI that is shown and hidden: showing activates it and fades its widgets in,
	/// hiding fades them out and deactivates it when the fade is over.
	/// </summary>
	public class UIElement : MonoBehaviour
	{
		[SerializeField]
		protected float _showTime = 0.25f;

		[SerializeField]
		protected float _hideTime = 0.25f;

		private bool _shown;
		private IEnumerator _deactivation;

		/// <summary>
		/// Leaves the element hidden at once, without animation.
		/// </summary>
		public virtual void Init()
		{
			CancelDeactivation();
			_shown = false;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Returns how long the show animation takes (0 when already shown).
		/// </summary>
		public virtual float Show()
		{
			if (_shown)
			{
				return 0f;
			}

			_shown = true;
			CancelDeactivation();
			gameObject.SetActive(true);
			Fade(0f, 1f, _showTime);
			return _showTime;
		}

		/// <summary>
		/// Returns how long the hide animation takes (0 when already hidden).
		/// </summary>
		public virtual float Hide()
		{
			if (!_shown)
			{
				return 0f;
			}

			_shown = false;
			if (_hideTime <= 0f || !gameObject.activeInHierarchy)
			{
				gameObject.SetActive(false);
				return 0f;
			}

			Fade(1f, 0f, _hideTime);
			_deactivation = DeactivateAfter(_hideTime);
			StartCoroutine(_deactivation);
			return _hideTime;
		}

		// Tweens the alpha of every active widget of the element, starting from the given value.
		private void Fade(float from, float to, float time)
		{
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
			{
				Color color = widget.color;
				color.a = from;
				widget.color = color;
				TweenAlpha.Begin(widget.gameObject, time, to);
			}
		}

		private IEnumerator DeactivateAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			_deactivation = null;
			gameObject.SetActive(false);
		}

		private void CancelDeactivation()
		{
			if (_deactivation != null)
			{
				StopCoroutine(_deactivation);
				_deactivation = null;
			}
		}
	}
}
