/*
 * Walks the monster sprite across the skyline in hops. While the sine of a growing angle is
 * non-negative, it steps forward and lifts up to 0.1; while the sine is negative, it stands still.
 * After passing 9 units in its travel direction, it resets to the far side with a random direction
 * and waits up to 8 seconds before moving.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class GodzillaView : BaseView
	{
		private const float _maxDistance = 9.0f;
		
		[SerializeField]
		private tk2dSprite _sprite;

		private float _angle = 0;
		private float _moveDelay = 0;
		private float _timer = 0;

		[SerializeField]
		private float _walkingSpeed = 0.4f;
		[SerializeField]
		private float _hopingSpeed = 0.6f;

		private float _direction = -1;

		public override void Draw (float deltaTime)
		{
			CacheTransform();

			_timer += deltaTime;

			if(_timer >= _moveDelay) {
				// At the default hop speed of 0.6, the angle grows by 0.6π per second, so a full
				// step-and-pause cycle lasts about 3.3 seconds.
				_angle += _hopingSpeed * Mathf.PI * deltaTime;

				float value = Mathf.Sin(_angle);
				if(value >= 0) {
					Vector3 pos = _transform.localPosition;

					pos.x += _walkingSpeed * deltaTime * _direction;
					pos.y = _startPosition.y  + 0.1f * value;

					_transform.localPosition = pos;

					// Multiplying by the direction measures the distance travelled on either
					// heading.
					if(pos.x * _direction > _maxDistance) {
						Reset();
					}
				}
			}
		}

		private void Reset() {
			_direction = (UnityEngine.Random.value > 0.5f) ? 1 : -1;
			
			// The sprite is flipped when heading right.
			_sprite.FlipX = (_direction > 0);
			
			_moveDelay = UnityEngine.Random.value * 8.0f;
			
			_timer = 0.0f;
			_angle = 0;

			Vector3 pos = _transform.localPosition;
			
			pos.x = _maxDistance * _direction * -1;
			pos.y = _startPosition.y;
			
			_transform.localPosition = pos;
		}

	
	}
}
