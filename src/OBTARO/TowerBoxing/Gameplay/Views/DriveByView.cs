/*
 * Base for objects that cross the screen horizontally. Init parents the object, picks a random
 * speed and row, and places it just past one screen edge. Move slides it toward the other edge and
 * returns true once it has gone past that edge, so the owner can destroy it.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class DriveByView : BaseView
	{
		[SerializeField]
		protected tk2dSprite _sprite;
		
		private float _speed;

		[SerializeField]
		private float _minSpeed = 10;
		[SerializeField]
		private float _maxSpeed = 10;
		[SerializeField]
		private float _verticalOffset = 10;
		[SerializeField]
		private bool _depthOffset = true;

		private float _direction = 1;

		/// <summary>
		/// Init overwrites this with the live camera width plus 20 pixels; the initializer only
		/// matters before Init runs.
		/// </summary>
		private float _screenOffset = GameplaySettings.ScreenPixelWidth * 0.75f * GameplaySettings.PixelScale;
		
		public virtual void Init(Transform container, bool flip) {
			CacheTransform();
			
			_screenOffset = (MonoSingleton<AdjustCamera>.instance.ScreenWidth * 0.5f + 20) * GameplaySettings.PixelScale;
			
			_speed = Random.Range(_minSpeed, _maxSpeed);

			_transform.parent = container;
			
			// With flip set, the direction is -1, so the object starts at negative x and moves
			// right.
			_direction = (flip) ? -1 : 1;
			
			_sprite.FlipX = flip;

			// Picks a row from 0 up to _verticalOffset pixels; with depth offset on, higher rows
			// get a lower sorting order and draw behind lower ones.
			int randomVerticalOffset = Mathf.RoundToInt(Random.value * _verticalOffset);
			if(_depthOffset) {
				_sprite.SortingOrder -= randomVerticalOffset;
			}
			
			_transform.localPosition = new Vector3(_screenOffset * _direction, randomVerticalOffset * GameplaySettings.PixelScale, 0);
		}

		public bool Move(float deltaTime) {
			Vector3 pos = _transform.localPosition;

			pos += new Vector3(-_direction * _speed * deltaTime, 0, 0);

			_transform.localPosition = pos;

			// Done when |x| exceeds the starting offset, meaning the object has passed the
			// opposite edge.
			return (Mathf.Abs(pos.x) > _screenOffset);
		}


	}
}
