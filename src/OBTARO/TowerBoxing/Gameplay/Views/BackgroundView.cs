/*
 * Drives the animated city backdrop. Init fills the snow pool, resets the star timer and applies
 * the default skin. Reskin switches to a randomly chosen, different skin, and Draw advances the
 * clouds, monster, snow and stars plus four streams of passing tanks, jets, helicopters and
 * runners each frame. Applying a skin rewrites sprite ids on the static scenery from a
 * BackgroundSkinSettings entry and turns clouds, snow and stars on or off by skin type. Each
 * drive-by object is spawned from its stream's SpawnSettings prefabs, kept in a per-stream list,
 * and destroyed once it has crossed the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using OBTARO.TowerBoxing.Gameplay;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class BackgroundView : BaseView
	{
		/// <summary>
		/// Each stream has its own spawn timer, on-screen cap, container and prefabs.
		/// </summary>
		[SerializeField] 
		private SpawnSettings _tankSpawnSettings;

		[SerializeField] 
		private SpawnSettings _jetsSpawnSettings;

		[SerializeField] 
		private SpawnSettings _helicopterSpawnSettings;

		[SerializeField] 
		private SpawnSettings _runnerSpawnSettings;

		[SerializeField] 
		private tk2dBaseSprite _skyGradient;

		[SerializeField] 
		private tk2dBaseSprite _skyFill;

		[SerializeField] 
		private tk2dBaseSprite _monster;

		[SerializeField] 
		private tk2dBaseSprite _trees;

		[SerializeField] 
		private tk2dBaseSprite _roadFill;

		[SerializeField] 
		private tk2dBaseSprite _grassFill;

		[SerializeField] 
		private tk2dBaseSprite _grassDetailsLeft;

		[SerializeField] 
		private tk2dBaseSprite _grassDetailsRight;

		[SerializeField] 
		private tk2dBaseSprite _buildingBase;

		[SerializeField] 
		private tk2dBaseSprite[] _farAwayCities;

		[SerializeField] 
		private tk2dBaseSprite[] _smallBuildings;

		[SerializeField] 
		private tk2dBaseSprite[] _smallBuildingsSnowCaps;

		[SerializeField] 
		private tk2dBaseSprite[] _bigBuildings;

		[SerializeField] 
		private tk2dBaseSprite[] _bigBuildingsSnowCaps;

		[SerializeField] 
		private tk2dBaseSprite[] _grass;


		[SerializeField] 
		private CloudsView _clouds;

		[SerializeField] 
		private GodzillaView _godzilla;

		[SerializeField] 
		private SnowMachineView _snowMachine;

		[SerializeField] 
		private StarsView _starsView;

		[SerializeField] 
		private tk2dSpriteCollection _spriteCollection;

		[SerializeField] 
		private List<BackgroundSkinSettings> _skins = new List<BackgroundSkinSettings>();

		/// <summary>
		/// Stays -1 until a skin is applied; Reskin uses it to avoid picking the skin already
		/// showing.
		/// </summary>
		private int _currentSkin = -1;

		/// <summary>
		/// Live instances per stream; their counts are what SpawnSettings checks against its
		/// on-screen cap.
		/// </summary>
		private List<DriveByView> _tanks = new List<DriveByView>();
		private List<DriveByView> _jets = new List<DriveByView>();
		private List<DriveByView> _helocopters = new List<DriveByView>();

		private List<DriveByView> _runners = new List<DriveByView>();

		public void Init() {
			
			_snowMachine.Init();
			_starsView.Init();

			// Stops at the first flagged skin; if no skin is flagged, the scenery keeps its
			// scene-authored sprites and _currentSkin stays -1.
			for(int i = 0; i < _skins.Count; i++) {
				if(_skins[i].Default) {
					ApplySkin(i);
					break;
				}
			}
			
		}

		public void Reskin() {
			int skinIndex = 0;
			int attempts = 0;
			// Rerolls up to 50 times to avoid the current skin. With three skins and skin 1
			// showing, a roll of 1 is rejected and 0 or 2 is kept. With a single skin, every roll
			// matches, so the attempts run out and the same skin is reapplied.
			while((skinIndex = UnityEngine.Random.Range(0, _skins.Count)) == _currentSkin && attempts < 50) {
				attempts++;
			}
			ApplySkin(skinIndex);
			
		}

		public override void Draw(float deltaTime)
		{
			_clouds.Draw(deltaTime);
			_godzilla.Draw(deltaTime);
			_snowMachine.Draw(deltaTime);
			_starsView.Draw(deltaTime);
			// Streams update independently, and each can add at most one object per frame.
			UpdateDriveBy(deltaTime, _tanks, _tankSpawnSettings);
			UpdateDriveBy(deltaTime, _jets, _jetsSpawnSettings);
			UpdateDriveBy(deltaTime, _helocopters, _helicopterSpawnSettings);

			UpdateDriveBy(deltaTime, _runners, _runnerSpawnSettings);
		}
							
		private void UpdateDriveBy(float deltaTime, List<DriveByView> views, SpawnSettings spawnSettings) 
		{
			// True only when this stream's delay has elapsed and it is under its cap.
			if(spawnSettings.Update(deltaTime, views.Count)) {
				DriveByView driveByView = null;
				// Random.value above 1 minus the chance happens with about that chance. For
				// example, 0.25 needs a roll above 0.75. Without an alternative prefab, the main
				// prefab is always used.
				if(spawnSettings.PrefabAlternative != null && UnityEngine.Random.value > (1 - spawnSettings.AltPrefabChance)) {
					driveByView = Instantiate(spawnSettings.PrefabAlternative) as DriveByView;
				}else {
					driveByView = Instantiate(spawnSettings.Prefab) as DriveByView;
				}

				// The coin flip picks the side the object enters from and its travel direction.
				driveByView.Init(spawnSettings.Container, (UnityEngine.Random.value > 0.5f));
				views.Add(driveByView);
			}
				
			// Walks backwards so RemoveAt does not shift an unvisited element into the current
			// index.
			for(int i = views.Count - 1; i >= 0; i--) {
				if(views[i].Move(deltaTime)) {
					Destroy(views[i].gameObject);
					views.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Sets single scenery sprites and every sprite in each array to this skin's ids, shows the
		/// snow caps only on Snow, reskins the cloud, snow and star sub-views, and records the
		/// index for Reskin.
		/// </summary>
		private void ApplySkin(int index) {
			_skyGradient.spriteId = _skins[index].SkyFillGradient;
			_skyFill.spriteId = _skins[index].SkyFill;
			_monster.spriteId = _skins[index].Monster;
			_trees.spriteId = _skins[index].Tree;
			_roadFill.spriteId = _skins[index].RoadTile;
			_grassFill.spriteId = _skins[index].GrassTile;
			_grassDetailsLeft.spriteId = _skins[index].GrassDetailLeft;
			_grassDetailsRight.spriteId = _skins[index].GrassDetailRight;
			_buildingBase.spriteId = _skins[index].BuildingBase;
			
			foreach(tk2dBaseSprite farAwayCitiy in _farAwayCities) {
				farAwayCitiy.spriteId = _skins[index].FarAwayCity; 
			}
			
			foreach(tk2dBaseSprite smallBuildings in _smallBuildings) {
				smallBuildings.spriteId = _skins[index].BuildingTileSmall; 
			}
			
			foreach(tk2dBaseSprite bigBuildings in _bigBuildings) {
				bigBuildings.spriteId = _skins[index].BuildingTileBig; 
			}
			
			foreach(tk2dBaseSprite grass in _grass) {
				grass.spriteId = _skins[index].Grass; 
			}
			
			foreach(tk2dBaseSprite smallBuildingsSnowCaps in _smallBuildingsSnowCaps) {
				// On non-Snow skins the snow caps are hidden, but their ids are still updated.
				smallBuildingsSnowCaps.renderer.enabled = _skins[index].SupportSnowCaps;
				smallBuildingsSnowCaps.spriteId = _skins[index].BuildingTileSmallSnowCap; 
			}
			
			foreach(tk2dBaseSprite bigBuildingsSnowCaps in _bigBuildingsSnowCaps) {
				bigBuildingsSnowCaps.renderer.enabled = _skins[index].SupportSnowCaps;
				bigBuildingsSnowCaps.spriteId = _skins[index].BuildingTileBigSnowCap; 
			}
			
			_clouds.Reskin(_skins[index].SupportClouds, new int[] {_skins[index].Cloud01, _skins[index].Cloud02, _skins[index].Cloud03});	
			_snowMachine.Reskin(_skins[index].Type == BackgroundSkin.Snow);
			// Stars appear only on Night skins; the prefabs are used only if no stars exist yet.
			_starsView.Reskin(_skins[index].Type == BackgroundSkin.Night, _skins[index].StarBigPrefab, _skins[index].StarSmallPrefab);
			
			_currentSkin = index;
		}
	}
}
