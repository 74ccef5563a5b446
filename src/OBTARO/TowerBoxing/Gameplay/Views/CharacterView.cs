/*
 * Shows the player character at its authored x, placed on the side set by direction and mirrored
 * to match, and plays idle, attack and death clips from a skin's animation library. Init records
 * the authored position once, and SetDirection reflects it whenever the direction changes. Kill
 * plays sounds and the death clip, then raises DeathAnimationComplete from a coroutine half a
 * second later.
 */
using System;
using System.Collections;
using OBTARO.TowerBoxing.Data.GameData;
using OBTARO.TowerBoxing.Data.PlayerData;
using UnityEngine;
using Tortavel.ToolKit;


namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class CharacterView : ModelView
	{
		#region Fields
		
		[SerializeField]
		private tk2dSprite _sprite;
		[SerializeField]
		private tk2dSpriteAnimator _animator;

		private MeshRenderer _spriteRenderer;
		
		private Vector3 _initialPosition;
		private bool _initialized;
		private int _direction;
		
		#endregion
		
		#region Events
		public event Action DeathAnimationComplete;
		#endregion
		
		#region Methods
		
		public void Init(int direction, string skin)
		{
			if (_initialized)
			{
				return;
			}
			
			_spriteRenderer = _sprite.GetComponent<MeshRenderer>();
			
			_transform = transform;
			_initialPosition = _transform.localPosition;
			SetDirection(direction);
			
			_initialized = true;
			
			ChangeSkin(skin);
		}
		
		public void ChangeSkin(string id)
		{
			ShopItem item = SimpleSingleton<GameDataManager>.Instance.GetShopItemWithID(id);
			// A shop item that is not a character leaves the current skin unchanged. An ID with no
			// shop item still goes on to the character lookup, which falls back to the default
			// skin.
			if (item != null && !item.Character)
			{
				return;
			}
			CharacterData skin = SimpleSingleton<GameDataManager>.Instance.GetCharacterWithID(id);
			if (skin != null)
			{
	    		_animator.Library = skin.Animation;
			} else {
				ZedLogger.Log("Skin not found, using default one instead", LoggerContext.General);
				skin = SimpleSingleton<GameDataManager>.Instance.GetDefaultCharacter();
	    		_animator.Library = skin.Animation;
			}
			
			Color c = _sprite.color;
			// Skins that have not been purchased are drawn at half opacity.
			if (SimpleSingleton<PlayerDataManager>.Instance.IsSkinPurchased(id))
			{
				c.a = 1.0f;
			} else {
				c.a = 0.5f;
			}
			_sprite.color = c;
			
			_animator.Play("idle");
		}
		
		public void Reset(int direction)
		{			
			// Clearing the stored direction forces SetDirection to reapply the position and flip,
			// even when the direction has not changed.
			_direction = 0;
			SetDirection(direction);
			_spriteRenderer.enabled = true;
			
			_animator.Play("idle");
		}
		
		public void Draw(float deltaTime, int direction)
		{
			// The direction only follows the model while the character is visible.
			if (_spriteRenderer.enabled)
			{
				SetDirection(direction);
			}
			base.Draw(deltaTime);
		}
		
		private void SetDirection(int direction)
		{
            if (_direction != direction)
            {
				Vector3 pos = _initialPosition;
				// The authored x is reflected by direction; e.g. x 2 becomes -2 for direction 1
				// and stays 2 for direction -1.
				pos.x = Mathf.Abs(pos.x) * -direction;
				_transform.localPosition = pos;
				
				if (_sprite != null)
				{
					_sprite.FlipX = direction < 0;
				}
				_direction = direction;
			}
		}
		
		public void Kill(bool timer)
		{
			if (timer)
			{
				MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundTimeout);
			} else {
				MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundHitByBalcony);
				MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundDeath, 1.0f, null, 0.5f);
			}
			
			// Dropping the attack callback keeps an unfinished attack from switching back to idle
			// over the death clip.
			_animator.AnimationCompleted = null;
			_animator.Play("death");
			
			// The event fires after a fixed half second, not when the death clip ends.
			StartCoroutine(SendDeathAnimationCompleteEvent(0.5f));
		}
		
		public void Attack()
		{
			MasterAudio.PlaySound(SimpleSingleton<AudioLibrary>.Instance.SoundHit);
			
			// A repeated attack restarts the running clip at 0.2 divided by its frame count, e.g.
			// 0.05 for a four-frame clip, and keeps the completion callback that is already set.
			if (_animator.CurrentClip.name == "attack")
			{
				_animator.PlayFrom("attack", 0.2f / _animator.CurrentClip.frames.Length);
			}
			else
			{
				_animator.Play("attack");
				_animator.AnimationCompleted = AttackAnimationCompleted;
			}
		}
		
		private void AttackAnimationCompleted(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{			
			_animator.AnimationCompleted = null;
			_animator.Play("idle");
		}
		
		private IEnumerator SendDeathAnimationCompleteEvent(float delay)
		{
			yield return new WaitForSeconds(delay);
			
			if (DeathAnimationComplete != null)
			{
				DeathAnimationComplete();
			}
		}
		
		protected override void ShowActions()
		{
			base.ShowActions();			
			_spriteRenderer.enabled = true;
		}
		
		protected override void HideActions()
		{			
			base.HideActions();
			_spriteRenderer.enabled = false;
		}
		
		#endregion
	}
}
