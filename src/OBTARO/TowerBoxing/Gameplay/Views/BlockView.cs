/*
 * Renders one floor block of the tower: it picks block and balcony sprites, may place a figure on
 * the balcony, a window washer or a coin, and mirrors these decorations by direction. SetFloor
 * sets a target height that Move eases toward along an animation curve. SetHealth starts a short
 * wobble and shows a crack on damaged blocks. Remove switches the view to debris: the sprite
 * splits into physics fragments, and from then on Move reports completion only when every fragment
 * has faded. Figures and the coin leave through PeopleFallDown, which carries a world position, a
 * kind code and a direction.
 */
using System;
using OBTARO.TowerBoxing.Gameplay.Models;
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class BlockView : ModelView
	{
		#region Fields
		
		[SerializeField]
		private tk2dSprite _sprite;
		[SerializeField]
		private tk2dSprite _balcony;
		[SerializeField]
		private tk2dSprite _crack;
		[SerializeField]
		private tk2dSprite _crackSmall;
		[SerializeField]
		private tk2dSpriteAnimator _coin;
		[SerializeField]
		private tk2dSpriteAnimator _princessAnimation;
		[SerializeField]
		private tk2dSpriteAnimator _windowWasherAnimation;
		[SerializeField]
		private tk2dSpriteAnimator _wavingManAnimation;
		[SerializeField]
		private tk2dSpriteAnimator _wavingWomanAnimation;
		[SerializeField]
		private tk2dSpriteAnimator _sparksAnimation;
		[SerializeField]
		private float _fallTime = 0.1f;
		[SerializeField]
		private AnimationCurve _fallAnimationCurve = new AnimationCurve();
		[SerializeField]
		private int _shakeCount = 10;
		
		private Vector3 _targetPosition;
		private Vector3 _currentPosition;
		private float _timer;
		/// <summary>
		/// Shared by every block so that each new coin starts its spin at a different point of the
		/// clip; see Init.
		/// </summary>
		private static int coinAnimationFrame;
		/// <summary>
		/// Starts at -1 so that the first SetFloor call with a real floor passes the change check.
		/// </summary>
		private int _currentFloor = -1;
		/// <summary>
		/// Starts at -1 so that the first SetHealth call always applies, because health is only
		/// acted on when it changes.
		/// </summary>
		private float _previousHealth = -1;
		private bool _initialized;
		private bool _removed;
		
		private BlockPieceView[] _pieces;
		private bool _shake;
		private int _shakeCounter;
		private float _shakeAngle;
		private bool _hasPeopleOnBalcony;
		/// <summary>
		/// Kind code of the figure: 1 man, 2 woman, 3 princess, 4 window washer. The same codes go
		/// out through PeopleFallDown, with 5 used for the coin.
		/// </summary>
		private int _peopleOnBalconyGender;
		/// <summary>
		/// Either 0 or 1: the figure drops off once the block reaches this floor or a lower one.
		/// </summary>
		private int _peopleFallOffFloor;
		private int _direction;
		private bool _hasCoin;
		
		#endregion
		
		#region Events
		public event Action<Vector2, int, int> PeopleFallDown;
		#endregion
		
		#region Methods
		
		public void Init(int floor, int direction, bool hasBalcony, bool hasCoin, string graphicsName, BlockType blockType)
		{
			// A second Init is ignored, so the random decoration is chosen only once per view.
			if (_initialized)
			{
				return;
			}
			_transform = transform;
			
			string blockSpriteName;
			string balconySpriteName;
			// An empty graphicsName picks a random style from 1 to 3, because the int Range
			// excludes its upper bound, and uses the plain balcony sprite.
			if(graphicsName.Length > 0)
			{
				blockSpriteName = "building_block_" + graphicsName;
				balconySpriteName = "building_balcony_" + graphicsName;
			} else {
				int style = UnityEngine.Random.Range(0, 3)+1;
				blockSpriteName = "building_block_" + style;
				balconySpriteName = "building_balcony";
			}
			

			_sprite.SetSprite(blockSpriteName);
			
			_peopleFallOffFloor = UnityEngine.Random.Range(0, 2);
			if (hasBalcony)
			{
				_balcony.SetSprite(balconySpriteName);
				
				//add people on balcony
				if (blockType == BlockType.Castle)
				{
					if (UnityEngine.Random.value > 0.5f)
					{
						_hasPeopleOnBalcony = true;
						_peopleOnBalconyGender = 3;
						_princessAnimation.gameObject.SetActive(true);
					}
				} else if (blockType == BlockType.Pagoda || blockType == BlockType.Cabin || blockType == BlockType.Empire) {
					// Pagoda, cabin and empire balconies are occupied half the time, by a man or a
					// woman with equal odds, nudged right by up to five pixel units.
					if (UnityEngine.Random.value > 0.5f)
					{
						_hasPeopleOnBalcony = true;
						if (UnityEngine.Random.value > 0.5f)
						{
							_wavingManAnimation.gameObject.SetActive(true);
							_wavingManAnimation.transform.localPosition += UnityEngine.Random.value * Vector3.right * GameplaySettings.PixelScale * 5.0f;
							_peopleOnBalconyGender = 1;
						}
						else 
						{
							_wavingWomanAnimation.gameObject.SetActive(true);
							
							//randomize position a little bit
							_wavingWomanAnimation.transform.localPosition += UnityEngine.Random.value * Vector3.right * GameplaySettings.PixelScale * 5.0f;
							_peopleOnBalconyGender = 2;
						}
					}
				}
			}
			_balcony.gameObject.SetActive(hasBalcony);
			
			//add other people on building
			if (blockType == BlockType.Empire && !_hasPeopleOnBalcony && UnityEngine.Random.value > 0.9f)
			{
				_windowWasherAnimation.gameObject.SetActive(true);
				_windowWasherAnimation.transform.localPosition += UnityEngine.Random.value * Vector3.right * GameplaySettings.PixelScale * 6.0f * (UnityEngine.Random.value > 0.5f ? 1 : -1);
				_hasPeopleOnBalcony = true;
				_peopleOnBalconyGender = 4;
			}
			
			//add coins
			if (hasCoin)
			{
				_hasCoin = true;
				_coin.Sprite.gameObject.SetActive(true);
				// Start offsets step by 0.05, and the counter wraps after 20, so successive coins
				// cycle through offsets 0 to 1.0.
				_coin.PlayFrom(coinAnimationFrame++ * 0.05f);
				
				if (coinAnimationFrame > 20)
				{
					coinAnimationFrame = 0;
				}
			}
			
			// FlipSprite skips inactive sprites, so only the decorations switched on above are
			// mirrored. The coin uses the opposite direction and is never flipped.
			FlipSprite(_balcony, direction, true);
			FlipSprite(_princessAnimation.Sprite, direction, true);
			FlipSprite(_wavingManAnimation.Sprite, direction, true);
			FlipSprite(_wavingWomanAnimation.Sprite, direction, true);
			FlipSprite(_coin.Sprite, direction * -1, false);
			
			SetFloor(floor);
			// SetFloor only sets the target; snapping the position and the start point to it makes
			// a new block appear in place instead of easing in from its spawn point.
			_transform.localPosition = _targetPosition;
			_currentPosition = _transform.localPosition;
			_direction = direction;
			_initialized = true;
		}
		
		protected override void ShowActions()
		{			
			base.ShowActions();
			ChangeVisibility(true);
		}
		
		protected override void HideActions()
		{			
			base.HideActions();
			ChangeVisibility(false);
		}
		
		private void ChangeVisibility(bool status)
		{
			// Only renderers are toggled, so the GameObjects stay active and their animations keep
			// running while hidden.
			_sprite.GetComponent<MeshRenderer>().enabled = status;
			_balcony.GetComponent<MeshRenderer>().enabled = status;
			_crack.GetComponent<MeshRenderer>().enabled = status;
			_crackSmall.GetComponent<MeshRenderer>().enabled = status;
			_princessAnimation.GetComponent<MeshRenderer>().enabled = status;
			_windowWasherAnimation.GetComponent<MeshRenderer>().enabled = status;
			_wavingManAnimation.GetComponent<MeshRenderer>().enabled = status;
			_wavingWomanAnimation.GetComponent<MeshRenderer>().enabled = status;
			_sparksAnimation.GetComponent<MeshRenderer>().enabled = status;
			_coin.GetComponent<MeshRenderer>().enabled = status;
		}
		
		private void FlipSprite(tk2dBaseSprite sprite, int direction, bool flipSprite)
		{
			// Inactive sprites keep their authored place. For the others, a positive direction
			// mirrors local x and, when asked, sets FlipX; zero or a negative direction leaves
			// them as authored.
			if (!sprite.gameObject.activeSelf)
			{
				return;
			}
			Vector3 temp = sprite.transform.localPosition;
            if (direction > 0)
            {
            	temp.x *= -1.0f;
            	if (flipSprite)
            	{
					sprite.FlipX = true;
            	}
            }
            sprite.transform.localPosition = temp;
		}
		
		public void Remove(int direction, bool special)
		{			
			_removed = true;			
			
			// Sparks play only for a special removal, and they destroy themselves when their clip
			// ends.
			if (special)
			{
				_sparksAnimation.gameObject.SetActive(true);
				_sparksAnimation.AnimationCompleted = SparkAnimationCompleted;
				_sparksAnimation.Play();
			}
			
			SplitSprite(direction);
		}
		
		public void SetFloor(int floor)
		{
			if (_currentFloor != floor)
			{
				// Each floor change restarts the ease from wherever the block is now, so a change
				// in mid-fall continues toward the new target.
				_currentPosition = _transform.localPosition;
				_targetPosition = new Vector3(0.0f, floor * GameplaySettings.BlockHeight * GameplaySettings.PixelScale, 0.0f);
				_timer = 0.0f;
				_currentFloor = floor;
				
				// E.g. with a fall-off floor of 1, moving from floor 2 to floor 1 drops the
				// figure, while moving to floor 3 does not.
				if (_hasPeopleOnBalcony && _currentFloor <= _peopleFallOffFloor)
				{
					Vector3 position;
					switch (_peopleOnBalconyGender)
					{
						case 1:
							position = _wavingManAnimation.transform.position;
							break;
						case 2:
							position = _wavingWomanAnimation.transform.position;
							break;
						case 3:
							position = _princessAnimation.transform.position;
							break;
						case 4:
							position = _windowWasherAnimation.transform.position;
							break;
						default:
							position = _wavingManAnimation.transform.position;
							break;
					}
					position = position + Vector3.up * 3.0f * GameplaySettings.PixelScale;
					if (PeopleFallDown != null)
					{
						PeopleFallDown((Vector2)position, _peopleOnBalconyGender, _direction);
					}
					
					// All figure animations are switched off and the flag is cleared, so a block
					// drops its figure at most once.
					_hasPeopleOnBalcony = false;
					_princessAnimation.gameObject.SetActive(false);
					_wavingManAnimation.gameObject.SetActive(false);
					_wavingWomanAnimation.gameObject.SetActive(false);
					_windowWasherAnimation.gameObject.SetActive(false);
				}
			}
		}
		
		public void CollectCoin()
		{
			// The coin is released at most once, with kind code 5 and the reversed direction it
			// was placed with.
			if (_hasCoin)
			{
				_hasCoin = false;
				Vector3 position = _coin.transform.position;
				
				//temp solution to put falling coin below collider
				position = position + Vector3.down * GameplaySettings.BlockHeight * GameplaySettings.PixelScale;
				
				_coin.gameObject.SetActive(false);
				if (PeopleFallDown != null)
				{
					PeopleFallDown((Vector2)position, 5, _direction * -1);
				}
			}
		}
		
		public void SetHealth(float health)
		{			
			if (_previousHealth != health)
			{
				//cracks
				bool shake = health > 0.0f && health < 1.0f;
				if (shake)
				{
					_shakeCounter = 0;
				}
				_shake = shake;
				_crack.gameObject.SetActive(shake && health <= 0.5f);
				_crackSmall.gameObject.SetActive(shake && health > 0.5f);
				_previousHealth = health;
			}
		}
		
		/// <summary>
		/// Returns true once the block has settled at its floor or, after Remove, once every
		/// fragment has faded.
		/// </summary>
		public bool Move(float deltaTime)
		{
			if (_removed)
			{
				return MoveAway(deltaTime);
			}
			else 
			{
				if (_shake)
				{
					Shake(deltaTime);
				}
				return MoveDown(deltaTime);
			}
		}
		
		private bool MoveDown(float deltaTime)
		{
			_timer += deltaTime;
			// Progress is clamped to 0..1 and only y is eased; once the timer passes _fallTime,
			// this keeps returning true.
			float show = _timer / _fallTime;
			if (show < 0.0f)
			{
				show = 0.0f;
			}
			if (show > 1.0f)
			{
				show = 1.0f;
			}
			
			Vector3 pos = _transform.localPosition;
			float sub = _targetPosition.y - _currentPosition.y;
			pos.y = _currentPosition.y + sub * _fallAnimationCurve.Evaluate(show);
			_transform.localPosition = pos;
			return show >= 1.0f;
		}
		
		private bool MoveAway(float deltaTime)
		{
			int count = 0;
			int total = 0;
			// Slots stay null when fewer fragments were picked than the array holds, so only
			// filled slots count. With no fragments at all, this returns true at once.
			for (int i = 0; i < _pieces.Length; ++i)
			{
				if (_pieces[i] != null)
				{
					total++;
					if (_pieces[i].FadeOut(deltaTime))
					{
						count++;
					}					
				}
			}
			return count >= total;
		}
		
		private void Shake(float deltaTime)
		{
			//positions
			_shakeAngle += 20.0f * Mathf.PI * deltaTime;
			if (_shakeAngle > 2.0f * Mathf.PI)
			{
				_shakeCounter++;
				_shakeAngle = 0.0f;
				
				// The angle resets to 0 on the last swing, so the rotation below ends at 0
				// degrees.
				if (_shakeCounter >= _shakeCount)
				{
					_shake = false;
				}
			}
			
			Vector3 euler = _transform.localEulerAngles;
			euler.z = Mathf.Sin(_shakeAngle) * 3.5f;
			_transform.localEulerAngles = euler;
		}
		
		private void SplitSprite(int direction)
		{
			// The array has room for BlockPiecesRemain fragments. Each of the BlockPiecesTotal
			// cells is taken with even odds until that many are picked, so later cells are picked
			// less often.
			_pieces = new BlockPieceView[GameplaySettings.BlockPiecesRemain];
			bool include = false;
			int counter = 0;
			for (int i = 0; i < GameplaySettings.BlockPiecesTotal; ++i)
			{
				include = UnityEngine.Random.value > 0.5f;
				if (include)
				{
					GameObject o = new GameObject("piece " + i);
					o.layer = gameObject.layer;
					// Fragments are parented to the block, so destroying the debris object removes
					// them as well.
					o.transform.parent = transform;
					BlockPieceView bpv = o.AddComponent<BlockPieceView>();
					bpv.Init(GameplaySettings.BlockPiecesTotal, i, _sprite, direction);
	
					_pieces[counter] = bpv;
					counter++;
					
					if (counter >= GameplaySettings.BlockPiecesRemain)
					{
						break;
					}
				}
			}				
			
			//remove components
			Destroy(_balcony.gameObject);
			Destroy(_crack.gameObject);
			Destroy(_crackSmall.gameObject);
			Destroy(_princessAnimation.gameObject);
			Destroy(_windowWasherAnimation.gameObject);
			Destroy(_wavingManAnimation.gameObject);
			Destroy(_wavingWomanAnimation.gameObject);
			Destroy(_coin.gameObject);
			Destroy(_sprite);
			Destroy(GetComponent<MeshRenderer>());
			Destroy(GetComponent<MeshFilter>());
		}
		
		private void SparkAnimationCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			_sparksAnimation.AnimationCompleted = null;
			Destroy(_sparksAnimation.gameObject);
		}
		
		#endregion
	}
}
