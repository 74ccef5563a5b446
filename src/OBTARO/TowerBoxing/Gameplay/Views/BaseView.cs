/*
 * Base for the background views: a virtual per-frame Draw plus a one-time cache of the transform
 * and its starting local position.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class BaseView : MonoBehaviour
	{
		protected Transform _transform;

		protected Vector3 _startPosition;
		
		private bool _cached = false;

		protected void CacheTransform() {
			if(!_cached) {
				_transform = transform;
				_startPosition = _transform.localPosition;
				_cached = true;
			}
		}
		public virtual void Draw(float deltaTime) {}
	}
}
