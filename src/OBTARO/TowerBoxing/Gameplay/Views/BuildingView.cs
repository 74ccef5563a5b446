/*
 * Keeps block views in step with model updates and drives them every frame. Blocks are found by
 * model ID in a live list. UpdateBlock creates a block that is missing and pushes floor and health
 * to it. RemoveBlock moves a block to a debris list and spawns dust puffs. Draw advances the live
 * blocks, then destroys debris and falling figures whose Move reports that they are finished.
 * Falling figures come from the blocks' PeopleFallDown events, with each kind code mapped to a
 * prefab.
 */
using System.Collections.Generic;
using OBTARO.TowerBoxing.Gameplay.Models;
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class BuildingView : ModelView
	{
		#region Fields
		
		[SerializeField]
		private tk2dSprite _baseSprite;
		[SerializeField]
		private BlockView _blockPrefab;
		[SerializeField]
		private DustExplosionView _dustExplosionPrefab;
		[SerializeField]
		private FallingManView _fallingManPrefab;
		[SerializeField]
		private FallingManView _fallingWomanPrefab;
		[SerializeField]
		private FallingManView _fallingPrincessPrefab;
		[SerializeField]
		private FallingManView _fallingWindowsWasherPrefab;
		[SerializeField]
		private FallingManView _fallingCoinPrefab;
		[SerializeField]
		private Transform _explosionsContainer;
		
		private List<BlockView> _blocks = new List<BlockView>();
		private List<BlockView> _debris = new List<BlockView>();
		private List<FallingManView> _fallingMen = new List<FallingManView>();
		
		#endregion
		
		#region Methods
		
		protected override void ShowActions()
		{
			base.ShowActions();
			_baseSprite.GetComponent<MeshRenderer>().enabled = true;
			foreach (BlockView bv in _blocks)
			{
				bv.Show();
			}
		}
		
		protected override void HideActions()
		{			
			base.HideActions();
			_baseSprite.GetComponent<MeshRenderer>().enabled = false;
			foreach (BlockView bv in _blocks)
			{
				bv.Hide();
			}
		}
		
		public override void Draw(float deltaTime)
        {
            foreach (BlockView bv in _blocks)
			{
				bv.Move(deltaTime);
			}
			// Iterating backwards lets finished items be removed in place without skipping the
			// next one. The return value of the live blocks' Move is ignored.
			for (int i = _debris.Count - 1; i >= 0; --i)
			{
				if (_debris[i].Move(deltaTime))
				{
					Destroy(_debris[i].gameObject);
					_debris.RemoveAt(i);
				}
			}
			
			for (int i = _fallingMen.Count - 1; i >= 0; --i)
			{
				if (_fallingMen[i].Move(deltaTime))
				{
					Destroy(_fallingMen[i].gameObject);
					_fallingMen.RemoveAt(i);
				}
			}
			
			base.Draw(deltaTime);
        }
		
		public void Reset()
		{
			foreach (BlockView bv in _blocks)
			{
				Destroy(bv.gameObject);
			}
			foreach (BlockView bv in _debris)
			{
				Destroy(bv.gameObject);
			}
			_blocks.Clear();
			_debris.Clear();
			// Show runs after the lists are cleared, so it only re-enables the base sprite.
			Show();
		}
		
		public void UpdateBlock(int id, int floor, float health, int direction, bool hasBalcony, bool hasCoin, string graphicsName, BlockType blockType)
		{
			BlockView bv = GetBlockViewWithID(id);
			if (bv == null)
			{
				bv = CreateBlockView(id, floor, direction, hasBalcony, hasCoin, graphicsName, blockType);
			}
			
			// A newly created block already sits at its floor, so SetFloor does nothing for it and
			// only SetHealth takes effect.
			if (bv != null)
			{
				bv.SetFloor(floor);
				bv.SetHealth(health);
			}
		}
		
		public void RemoveBlock(int id, int direction, bool special)
		{
			BlockView bv = GetBlockViewWithID(id);
			if (bv != null)
			{
				// Unsubscribing first stops the debris from spawning more figures. The block then
				// leaves the live list, so a repeated removal of the same ID does nothing.
				bv.PeopleFallDown -= OnPeopleFallDown;
				bv.Remove(direction, special);
				_blocks.Remove(bv);
				_debris.Add(bv);
				
				CreateExplosions();
			}
		}
		
		public void CollectCoinOnBlock(int id)
		{
			BlockView bv = GetBlockViewWithID(id);
			if (bv != null)
			{
				bv.CollectCoin();
			}
		}
		
		private void CreateExplosions()
		{
			//randomize order
			int totalExlosions = 3;
			
			List<int> startIds = new List<int>();
			for (int i = 0; i < totalExlosions; ++i)
			{
				// Rejection sampling builds a random order of 0, 1 and 2, which is passed as the
				// puffs' third Init argument.
				int id = UnityEngine.Random.Range(0, totalExlosions);
				while (startIds.Contains(id))
				{
					id = UnityEngine.Random.Range(0, totalExlosions);
				}
				startIds.Add(id);
			}
			
			
			//exlosions
			float startX = -1.5f;
			// Puffs sit at x -1.5, 0 and 1.5, each jittered by up to 0.5 sideways and 0.2 up or
			// down.
			float incrementX = 3.0f / (totalExlosions - 1);
			for (int i = 0; i < totalExlosions; ++i)
			{
				DustExplosionView dev = Instantiate(_dustExplosionPrefab) as DustExplosionView;
				dev.Init(_explosionsContainer, new Vector3(startX + incrementX * i, 0.0f, 0.0f) + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(-0.2f, 0.2f), 0.0f), startIds[i]);
			}
			startIds.Clear();
		}
		
		private BlockView CreateBlockView(int id, int floor, int direction, bool hasBalcony, bool hasCoin, string graphicsName, BlockType blockType)
		{
			BlockView bv = Instantiate(_blockPrefab) as BlockView;
			if (bv != null)
			{
				bv.transform.parent = transform;
				bv.transform.localPosition = Vector3.zero;
				bv.ModelID = id;
				bv.Init(floor, direction, hasBalcony, hasCoin, graphicsName, blockType);
				// The handler is subscribed after Init, so it only hears falls raised by later
				// SetFloor or CollectCoin calls.
				bv.PeopleFallDown += OnPeopleFallDown;
				_blocks.Add(bv);
				return bv;
			}
			return null;
		}
		
		private BlockView GetBlockViewWithID(int id)
		{	
			foreach (BlockView bv in _blocks)
			{
				// Linear search; the first block with a matching ID is returned.
				if (bv.ModelID == id)
				{
					return bv;
				}
			}
			return null;		
		}
		
		private void OnPeopleFallDown(Vector2 position, int gender, int direction)
		{
			FallingManView fmv = null;
			// Kind codes 1 to 5 select man, woman, princess, window washer or coin; any other code
			// spawns nothing.
			if (gender == 1)
			{
				fmv = Instantiate(_fallingManPrefab) as FallingManView;
			} else if (gender == 2) {
				fmv = Instantiate(_fallingWomanPrefab) as FallingManView;
			}
			else if (gender == 3) {
				fmv = Instantiate(_fallingPrincessPrefab) as FallingManView;
			}
			else if (gender == 4) {
				fmv = Instantiate(_fallingWindowsWasherPrefab) as FallingManView;
			}
			else if (gender == 5) {
				fmv = Instantiate(_fallingCoinPrefab) as FallingManView;
			}
			
			if (fmv != null)
			{
				fmv.Init(direction);
				fmv.transform.parent = transform;
				// The world position is set after parenting, so the figure appears exactly where
				// the block reported it.
				fmv.transform.position = position;
				_fallingMen.Add(fmv);
			}
		}
		
		#endregion
	}
}
