/*
 * Holds the player's round state: a countdown timer that drains faster at higher levels and kills
 * the character at zero, plus a score that adds time and raises the level every 20 blocks. Taps
 * are queued by PrepareForAttack and consumed by Attack. Die fires once per life, until Reset.
 */
using System;
using UnityEngine;
using Tortavel.ToolKit;

using OBTARO.TowerBoxing.Data.PlayerData;

namespace OBTARO.TowerBoxing.Gameplay.Models
{
	public class Character : Model
	{
		/// <summary>
		/// The upper limit for the timer; TimerBar reports _timer as a fraction of it.
		/// </summary>
		private const float maxTimer = 2.0f;
		private const int blocksToLevelUp = 20;

		private int _direction;
		private int _initialDirection;
		private int _blocksDestroyed;
		private int _level;
		private int _levelUpCounter;

		/// <summary>
		/// Which direction the character is about to attack
		/// </summary>
		private int _attackDirection;

		private float _timer;

		private bool _attack;
		private bool _alive;

		public Character(int direction)
		{
			_initialDirection = direction;
			Reset ();
		}

		public event Action<bool> Die;
		public event Action<int> LevelUp;

		public override void Reset()
		{
			base.Reset ();

			_direction = _initialDirection;
			_alive = true;
			_attack = false;
			_attackDirection = 0;
			_blocksDestroyed = 0;
			// The timer starts at half the maximum.
			_timer = 1.0f;
			_level = 1;
			_levelUpCounter = blocksToLevelUp;
		}

		public void Update(float deltaTime)
		{
			// At level 1 TimerSpeed is 0.2, so a full-from-start timer of 1.0 empties in 5 s
			// without hits.
			_timer -= deltaTime * TimerSpeed;

			if (_timer < 0.0f)
			{
				_timer = 0.0f;
				if (Alive)
					Kill(true);
			}
			else if (_timer > maxTimer)
				_timer = maxTimer;
		}

		public void RegisterBlockRemoval()
		{
			_blocksDestroyed++;
			// Each block adds 0.2 × TimerSpeed, which is exactly 0.2 s of drain at the current
			// level; at level 1 that is 0.04.
			_timer += TimerSpeed * 0.2f;
			_levelUpCounter--;

			// Levels rise every 20 blocks. At level 4 TimerSpeed becomes √4 × 0.2 = 0.4, doubling
			// the drain.
			if (_levelUpCounter <= 0)
			{
				_level += 1;
				_levelUpCounter = blocksToLevelUp;

				if (LevelUp != null)
					LevelUp(Level);
			}
		}

		public void CollectCoin()
		{
			PlayerDataManager.Instance.AddCoin();
		}

		/// <returns>Character's attack direction</returns>
		public int Attack()
		{
			if (!Alive)
				return 0;

			_attack = false;
			
			return _attackDirection;
		}

		public void PrepareForAttack(int direction)
		{
			if (!Alive)
				return;

			_attack = true;
			_attackDirection = direction;
		}

		public void Kill(bool timer)
		{
			// The guard makes Die fire only once until Reset.
			if (Alive)
			{
				_alive = false;
				_attack = false;

				if (Die != null)
					Die(timer);
			}
		}

		public void ChangeDirection(int direction)
		{
			if (!Alive)
				return;

			_direction = direction;
		}

		#region Properties

		public int Direction
		{
			get { return _direction; }
		}

		public bool Alive
		{
			get { return _alive; }
		}

		public int Score
		{
			get { return _blocksDestroyed; }
		}

		public int Level
		{
			get { return _level; }
		}

		public float TimerBar 
		{ 
			get { return _timer / maxTimer; }
		}

		private float TimerSpeed
		{
			get { return (Mathf.Sqrt(Level) * 0.2f); }
		}

		public bool PreparedForAttack
		{
			get { return _attack; }
		}

		#endregion
	}
}
