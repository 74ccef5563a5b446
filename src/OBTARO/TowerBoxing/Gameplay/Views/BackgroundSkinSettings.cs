/*
 * Holds one background skin as a serializable record: a skin type, a name, a default flag, integer
 * sprite ids for each scenery layer, and three sprite prefabs. BackgroundView keeps a list of
 * these and, when it applies one, copies each id into the spriteId of the matching scene sprite.
 * The Type field drives the derived flags SupportClouds and SupportSnowCaps, which decide whether
 * the cloud layer or the snow-cap sprites are shown.
 */
using UnityEngine;


namespace OBTARO.TowerBoxing.Gameplay.Views
{
	[System.Serializable]
	public class BackgroundSkinSettings
	{
		/// <summary>
		/// Skin type, Normal unless changed; BackgroundView also compares it against Snow and Night
		/// to switch the snow and star layers.
		/// </summary>
		[SerializeField]
		private BackgroundSkin _type;
		[SerializeField]
		private string _name;
		
		/// <summary>
		/// BackgroundView.Init applies the first skin in its list with this flag set. Later flagged
		/// skins are ignored, and if none is flagged Init applies no skin.
		/// </summary>
		[SerializeField]
		private bool _default;
		/// <summary>
		/// The attribute applies to _skyFillGradient below the blank line.
		/// </summary>
		[SerializeField]
		
		private int _skyFillGradient;
			
		[SerializeField]
		private int _skyFill;
		[SerializeField]
		private int _cloud01;
		[SerializeField]
		private int _cloud02;
		[SerializeField]
		private int _cloud03;

		/// <summary>
		/// One id shared by every far-away city sprite in the scene.
		/// </summary>
		[SerializeField]		
		private int _farAwayCity;
		[SerializeField]
		private int _buildingTileBig;
		[SerializeField]		
		private int _buildingTileSmall;
		/// <summary>
		/// Snow-cap ids are written on every skin, but the snow-cap sprites are only rendered when
		/// SupportSnowCaps is true.
		/// </summary>
		[SerializeField]		
		private int _buildingTileBigSnowCap;
		[SerializeField]		
		private int _buildingTileSmallSnowCap;			

		[SerializeField]
		private int _monster;
		[SerializeField]
		private int _tree;
		[SerializeField]
		private int _roadTile;

		[SerializeField]
		private int _grassTile;
		[SerializeField]
		private int _grassDetailLeft;
		[SerializeField]
		private int _grassDetailRight;
		[SerializeField]
		private int _grass;
		
		[SerializeField]
		private int _buildingBase;

		[SerializeField]		
		private int _snowParticle;

		[SerializeField]
		private int _starSmall;
		[SerializeField]
		private int _starBig;

		/// <summary>
		/// Star prefabs are passed to StarsView.Reskin, which only instantiates them the first time
		/// stars are shown.
		/// </summary>
		[SerializeField]
		private tk2dBaseSprite _starSmallPrefab;

		[SerializeField]
		private tk2dBaseSprite _starBigPrefab;

		[SerializeField]
		private tk2dBaseSprite _snowPrefab;

		/// <summary>
		/// Starts as a Normal skin; every sprite id stays 0 and Default stays false until set.
		/// </summary>
		public BackgroundSkinSettings(string name)
		{
			_name = name;
			_type = BackgroundSkin.Normal;

		}
		
		public BackgroundSkin Type {
			get { return _type; }
			set { _type = value; }
		}
		
		/// <summary>
		/// True for any type other than Snow, such as Normal or Night.
		/// </summary>
		public bool SupportClouds {
			get { 
				return (Type != BackgroundSkin.Snow);
			}
		}
		
		/// <summary>
		/// The exact opposite of SupportClouds, so a skin shows either clouds or snow caps, never
		/// both.
		/// </summary>
		public bool SupportSnowCaps {
			get { 
				return (Type == BackgroundSkin.Snow);
			}
		}
		public string Name {
			get { return _name; }
			set { _name = value; }
		}			


		public bool Default {
			get { return _default; }
			set { _default = value; }
		}
		
		public int SkyFillGradient {
			get { return _skyFillGradient; }
			set { _skyFillGradient = value; }
		}
		public int SkyFill {
			get { return _skyFill; }
			set { _skyFill = value; }
		}

		/// <summary>
		/// BackgroundView bundles the three cloud ids into an array that CloudsView hands out to
		/// its clouds in turn.
		/// </summary>
		public int Cloud01  {
			get { return _cloud01; }
			set { _cloud01 = value; }
		}
		public int Cloud02  {
			get { return _cloud02; }
			set { _cloud02 = value; }
		}
		public int Cloud03  {
			get { return _cloud03; }
			set { _cloud03 = value; }
		}

		public int FarAwayCity  {
			get { return _farAwayCity; }
			set { _farAwayCity = value; }
		}

		public int BuildingTileBig  {
			get { return _buildingTileBig; }
			set { _buildingTileBig = value; }
		}
		public int BuildingTileSmall  {
			get { return _buildingTileSmall; }
			set { _buildingTileSmall = value; }
		}
		public int BuildingTileBigSnowCap  {
			get { return _buildingTileBigSnowCap; }
			set { _buildingTileBigSnowCap = value; }
		}
		public int BuildingTileSmallSnowCap  {
			get { return _buildingTileSmallSnowCap; }
			set { _buildingTileSmallSnowCap = value; }
		}

				
		public int Monster {
			get { return _monster; }
			set { _monster = value; }
		}
		public int Tree  {
			get { return _tree; }
			set { _tree = value; }
		}
		public int RoadTile  {
			get { return _roadTile; }
			set { _roadTile = value; }
		}
		

		public int GrassTile  {
			get { return _grassTile; }
			set { _grassTile = value; }
		}
		public int GrassDetailLeft {
			get { return _grassDetailLeft; }
			set { _grassDetailLeft = value; }
		}
		public int GrassDetailRight  {
			get { return _grassDetailRight; }
			set { _grassDetailRight = value; }
		}
		public int Grass {
			get { return _grass; }
			set { _grass = value; }
		}


		public int BuildingBase {
			get { return _buildingBase; }
			set { _buildingBase = value; }
		}


		public int SnowParticle {
			get { return _snowParticle; }
			set { _snowParticle = value; }
		}


		public int StarBig  {
			get { return _starBig; }
			set { _starBig = value; }
		}
		public int StarSmall  {
			get { return _starSmall; }
			set { _starSmall = value; }
		}

		public tk2dBaseSprite StarSmallPrefab {
			get { return _starSmallPrefab; }
			set { _starSmallPrefab = value; }
		}	
		public tk2dBaseSprite StarBigPrefab {
			get { return _starBigPrefab; }
			set { _starBigPrefab = value; }
		}


		public tk2dBaseSprite SnowPrefab {
			get { return _snowPrefab; }
			set { _snowPrefab = value; }
		}
		
	}
}
