/*
 * Keeps the tower as a fixed-length array of blocks, with index 0 as the lowest floor. Destroying
 * the lowest floor shifts every block down one place and adds a new top block. The new block's
 * direction, balcony and coin are random but constrained: a balcony is forced on a side that has
 * gone too long without one, and no balcony is placed directly above an opposite-side balcony.
 * Special blocks are spaced by a counter whose gap and odds tighten as the level passed to Update
 * rises.
 */
using System;
using System.Collections;

namespace OBTARO.TowerBoxing.Gameplay.Models
{
	public class Building : Model
	{
		private int _floorsNumber;
		private Block[] _blocks;

		private int _specialBlockCounter;

		private int _characterLevel;

		public Building(int floors)
		{
			_floorsNumber = floors;
			_blocks = new Block[_floorsNumber];

			GenerateBlocks();
		}

		public override void Destroy()
		{
			_blocks = null;
			base.Destroy ();
		}

		public override void Reset()
		{
			base.Reset ();

			_blocks = null;
			_blocks = new Block[_floorsNumber];

			_specialBlockCounter = 0;

			GenerateBlocks();
		}

		public void Update(float deltaTime, int characterLevel)
		{
			// The level is only stored here; DistanceBetweenSpecialBlocks and SpeicalBlockChance
			// read it when a new block is made.
			_characterLevel = characterLevel;
		}

		public Block AttackFirstFloor()
		{
			Block firstFloor = _blocks[0];

			// Remove does nothing; AddNewFloor overwrites slot 0, so the returned block is no
			// longer in the array.
			if (firstFloor.Attack())
			{
				firstFloor.Remove();	// kill it!
				AddNewFloor();

				return firstFloor;
			}

			return null;
		}

		public void RemoveCoinsFromFirstFloor()
		{
			if (_blocks[0] != null)
				_blocks[0].RemoveCoin();
		}

		private void AddNewFloor()
		{
			// These hold the index of the highest balcony on each side after the shift, or 0 if
			// that side has none.
			int latestLeftBalconyIndex = 0;
			int latestRightBalconyIndex = 0;
			for (int i = 0; i < _blocks.Length - 1; i++)
			{
				_blocks[i] = _blocks[i + 1];

				if (_blocks[i].HasBalcony && _blocks[i].Direction == 1)
					latestRightBalconyIndex = i;

				if (_blocks[i].HasBalcony && _blocks[i].Direction == -1)
					latestLeftBalconyIndex = i;
			}

			int lastBlockIndex = _blocks.Length - 1;
			// Example: with 10 floors and the last left balcony at index 3, distFromLeft is 9 - 3
			// = 6; if that exceeds MaxDistanceWithoutBalconies, the new top block faces -1 with a
			// balcony. The right-side check runs second, so it wins when both sides exceed the
			// limit.
			int distFromLeft = lastBlockIndex - latestLeftBalconyIndex;
			int distFromRight = lastBlockIndex - latestRightBalconyIndex;
			int dir = MathHelper.RandomDirection;
			bool balcony = MathHelper.RandomBool;

			if (distFromLeft > GameplaySettings.MaxDistanceWithoutBalconies)
			{
				dir = -1;
				balcony = true;
			}
			if (distFromRight > GameplaySettings.MaxDistanceWithoutBalconies)
			{
				dir = 1;
				balcony = true;
			}

			bool randomCoin = MathHelper.RandomBool;

			// Even a forced balcony is dropped when the block below has a balcony facing the other
			// way.
			if (balcony) balcony = !PreviousBlockHasBalconyInOppositeDirection(lastBlockIndex, dir);

			_blocks[lastBlockIndex] = new Block(dir, balcony, randomCoin, GenerateSpecialBlock());
		}

		private void GenerateBlocks()
		{
			bool balcony;
			bool hasCoin;
			int dir;

			for(int i = 0; i < _blocks.Length; i++)
			{
				dir = MathHelper.RandomDirection; // re-randomize direction for each block
				// Floors 0 and 1 start with no balcony or coin, so the first hits cannot kill. It
				// also guarantees i - 1 is valid in the check below.
				if(i > 1)
				{
					balcony = MathHelper.RandomBool;
					hasCoin = MathHelper.RandomBool;

					if (balcony) balcony = !PreviousBlockHasBalconyInOppositeDirection(i, dir);
				}
				else
				{
					balcony = false;
					hasCoin = false;
				}

				_blocks[i] = new Block(dir, balcony, hasCoin, GenerateSpecialBlock());
			}
		}

		#region Properties

		public int FirstFloorDirection
		{
			get { return ((_blocks[0] != null) ? _blocks[0].Direction : 0); }
		}

		public bool FirstFloorHasBalcony
		{
			get { return ((_blocks[0] != null) ? _blocks[0].HasBalcony : false); }
		}

		public bool FirstFloorHasCoin
		{
			get { return ((_blocks[0] != null) ? _blocks[0].HasCoin : false); }
		}

		public int FirstFloorID
		{
			get { return (_blocks[0] != null) ? _blocks[0].ID : 0; }
		}

		public IEnumerable Blocks 
		{ 
			get { return _blocks; } 
		}
		#endregion

		private bool PreviousBlockHasBalconyInOppositeDirection(int i, int direction)
		{
			// Reads the block at i - 1, so callers must pass i ≥ 1.
			return (_blocks[i - 1].Direction != direction && _blocks[i - 1].HasBalcony);
		}

		/// <summary>
		/// The counter counts blocks since the last special one. Once it exceeds the distance, each
		/// new block is special with a chance of about 1 - SpeicalBlockChance, and a special block
		/// resets the counter.
		/// </summary>
		private bool GenerateSpecialBlock()
		{
			_specialBlockCounter++;
			if (_specialBlockCounter > DistanceBetweenSpecialBlocks)
			{
				bool special = UnityEngine.Random.value > SpeicalBlockChance;
				if (special)
				{
					_specialBlockCounter = 0;
				}

				return special;
			}
			else
				return false;
		}

		private int DistanceBetweenSpecialBlocks
		{
			get
			{
				// At level 1 the ratio is 1/30, which gives 8 + 12 × 0.967 ≈ 19.6, rounded to 20.
				// From level 30 up, the distance is 8.
				float level = ((float)_characterLevel / 30.0f);
				if (level > 1.0f)
					level = 1.0f;

				return (UnityEngine.Mathf.RoundToInt (8.0f + (12.0f * (1.0f - level))));
			}
		}

		private float SpeicalBlockChance
		{
			get
			{
				float level = ((float)_characterLevel / 30.0f);
				if (level > 1.0f)
					level = 1.0f;

				// At level 1 this is about 0.887, which gives roughly an 11% chance of a special
				// block. From level 30 up it is 0.5, giving 50%.
				return (0.5f + (0.4f * (1.0f - level)));
			}
		}
	}
}
