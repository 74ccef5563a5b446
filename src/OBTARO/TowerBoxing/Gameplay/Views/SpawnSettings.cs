/*
 * Controls spawn timing for one drive-by stream. Update counts up to a random delay between the
 * minimum and maximum. When the delay elapses, it rolls a new delay and allows a spawn only if
 * fewer than _maxOnScreen objects are live. A spawn blocked by the cap is not retried until the
 * next delay elapses.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	[System.Serializable]
	public class SpawnSettings
	{
		[SerializeField]
		private Transform _container;
		
		[SerializeField]
		private DriveByView _prefab;

		[SerializeField]
		private DriveByView _prefabAlternative;

		private float _timer = 0;

		private float _delay;

		[SerializeField]
		private int _maxOnScreen = 2;
		[SerializeField]
		private float _minDelay = 1;
		[SerializeField]
		private float _maxDelay = 2;

		
		[SerializeField]
		private float _altPrefabChance = 0.25f;

		public bool Update(float deltaTime, int count) {
			// A delay of 0 marks the first call, so an initial delay is rolled before timing
			// starts.
			if(_delay == 0) {
				GenerateNextDelay();

			}

			_timer += deltaTime;

			// With the defaults of 1 and 2 and a roll of 1.4, about 1.4 seconds later this returns
			// true if fewer than 2 are live.
			if(_timer >= _delay) {
				GenerateNextDelay();
				_timer = 0;
				return (count < _maxOnScreen);
			}

			return false;
		}

		private void GenerateNextDelay() {
			_delay = Random.Range(_minDelay, _maxDelay);
		}
		public int MaxOnScreen {
			get { return _maxOnScreen; }
		}
		
		public float MinDelay {
			get { return _minDelay; }
		}
		
		public float MaxDelay {
			get { return _maxDelay; }
		}
		
		public Transform Container {
			get { return _container; }
		}
		
		public DriveByView Prefab {
			get { return _prefab; }
		}

		public DriveByView PrefabAlternative {
			get { return _prefabAlternative; }
		}


		public float AltPrefabChance {
			get { return _altPrefabChance; }
		}
	}
}
