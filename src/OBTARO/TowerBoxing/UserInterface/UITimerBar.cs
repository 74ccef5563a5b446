/*
 * Drives a timer bar by setting its sprite's x scale to the given value, and flashes the sprite's
 * color when the value rises.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.UserInterface
{
	public class UITimerBar : MonoBehaviour
	{
		[SerializeField] private UISprite _bar;

		[SerializeField] private Color _colorNormal = Color.red;

		[SerializeField] private Color _colorFlash = Color.white;

		[SerializeField] private float _flashSpeed = 0.1f;

		private float _currentValue = 1f;
		
		private void Start()
		{
			_bar.color = _colorNormal;
		}

		public void UpdateValue(float newValue)
		{
			// Only an increase starts a flash. The tween to the flash color uses half of
			// _flashSpeed, and OnFlashFinish tweens back over the other half, so 0.1 gives 0.05
			// each way.
			if (newValue > _currentValue)
			{
				TweenColor tweenColor = TweenColor.Begin(_bar.gameObject, _flashSpeed * 0.5f, _colorFlash);
				tweenColor.SetOnFinished(OnFlashFinish);
			}

			Vector3 localScale = _bar.transform.localScale;
			localScale.x = newValue;
			_bar.transform.localScale = localScale;

			_currentValue = newValue;
		}
		
		private void OnFlashFinish()
		{
			TweenColor.Begin(_bar.gameObject, _flashSpeed * 0.5f, _colorNormal);
		}
	}
}
