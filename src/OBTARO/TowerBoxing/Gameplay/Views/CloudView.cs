/*
 * Drifts one cloud sprite rightward at a random speed. Once it passes x 10, it wraps back left of
 * the screen at a random height, with a new speed and a variant number different from the last one
 * any cloud picked.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class CloudView : BaseView
	{
		[SerializeField]
		private tk2dBaseSprite _sprite;

		private float _speed;

		public void SetSprite(int id) {
			_sprite.spriteId = id;
		}

		/// <summary>
		/// Static, so it is shared by every CloudView; consecutive resets across all clouds avoid
		/// repeating a variant.
		/// </summary>
		private static int previousCloudType = 0;
		
		public override void Draw (float deltaTime)
		{
			CacheTransform();

			// A speed of 0 means none has been picked yet, so the first Draw picks one.
			if(_speed == 0) {
				RandomizeSpeed();
			}

			
			Vector3 pos = _transform.localPosition;
			
			pos.x += _speed * deltaTime;
			
			_transform.localPosition = pos;

			if(pos.x > 10) {
				Reset();
			}
		}

		private void Reset() {
			Vector3 pos = _transform.localPosition;
			
			// x lands between -15 and -10, and y is -1.5 minus 0, 2, 4, 6 or 8, giving -1.5 down
			// to -9.5.
			pos.x = -10 - 5.0f * UnityEngine.Random.value;
			pos.y = -1.5f - UnityEngine.Random.Range(0, 5) * 2;

			_transform.localPosition = pos;

			RandomizeSpeed();

			
			int cloudType = 0;
			int attempts = 0;
			while((cloudType = UnityEngine.Random.Range(1, 4)) == previousCloudType && attempts < 10) {
				attempts++;
			}
			previousCloudType = cloudType;
			
			string name = _sprite.CurrentSprite.name;
			// Every 01, 02 or 03 in the sprite name becomes the new variant; for example, cloud_02
			// with cloudType 3 becomes cloud_03.
			name = name.Replace("01", "[]").Replace("02", "[]").Replace("03", "[]").Replace("[]", "0" + cloudType);
		
			
			_sprite.SetSprite(name); 
		}

		private void RandomizeSpeed() {
			_speed = Random.Range(0.5f, 1.0f);
		}
	}
}
