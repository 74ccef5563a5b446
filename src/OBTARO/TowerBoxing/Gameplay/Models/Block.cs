/*
 * One floor of the tower: the constructor picks a type, a hit count and whether it has a balcony.
 * Attack counts hits down, and Health reports the fraction of hits left.
 */
using System;
using UnityEngine;
using Tortavel.ToolKit;

namespace OBTARO.TowerBoxing.Gameplay.Models
{
	public class Block : Model
	{
		private int _direction;
		private bool _hasBalcony;
		private bool _hasCoin;
		private int _hits;
		private int _maxHits;
		private BlockType _type;

		public Block(int direction, bool hasBalcony, bool hasCoin, bool special)
		{
			BlockType[] specialTypes =
			{
				BlockType.Appricot, 
				BlockType.Cabin, 
				BlockType.Castle, 
				BlockType.Gingerbread, 
				BlockType.Pagoda, 
				BlockType.Restaurant01, 
				BlockType.Restaurant02,
				BlockType.Penthouse,
				BlockType.Flappywings, 
                BlockType.Goggle,
                BlockType.Armored 
			};

			// A special block takes a random type from the list; the int Range excludes its upper
			// bound, so every entry can be picked.
			_type = special ? 
				specialTypes[UnityEngine.Random.Range(0, specialTypes.Length)] : 
				BlockType.Generic;
			
			// Generic blocks take 1 hit, special ones 2, and Armored 3. For example, an Armored
			// block hit once has a Health of 2/3.
			_maxHits = _hits = special ? 2 : 1;

			if (_type == BlockType.Armored)
			{
				_maxHits = _hits = 3;
			}

			_direction = direction;
			// A Russiandoll block never has a balcony, whatever is asked for.
			_hasBalcony = _type == BlockType.Russiandoll ? false : hasBalcony;
			_hasCoin = hasCoin;
		}

		public bool Attack()
		{
			_hits--;

			if (_hits < 0)
				_hits = 0;

			// Returns true once no hits remain; the clamp keeps further attacks at 0.
			return _hits < 1;
		}

		public void Remove()
		{

		}

		public void RemoveCoin()
		{
			_hasCoin = false;
		}

		#region Properties

		public string GraphicsName 
		{
			// Generic blocks have an empty graphics name; others use their type name in lower
			// case.
			get { return (_type == BlockType.Generic) ? string.Empty : _type.ToString().ToLower(); }
		}

		public BlockType Type
		{
			get { return _type; }
		}

		public float Health 
		{
			get { return ((float)_hits / (float)_maxHits); }
		}

		public int Direction
		{
			get { return _direction; }
		}

		public bool HasBalcony
		{
			get { return _hasBalcony; }
		}

		public bool Special
		{
			// Special is true for blocks with 2 or more hits, and SuperSpecial only for 3.
			get { return _maxHits > 1; }
		}

		public bool SuperSpecial
		{
			get { return _maxHits > 2; }
		}

		public bool HasCoin
		{
			get { return _hasCoin; }
		}

		#endregion
	}
}
