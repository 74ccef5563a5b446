/*
 * Declares the drive-by variants. Helicopters and plain jets keep the base behavior. A jet
 * formation also gives each of its three sprites a random idle start frame and mirrors the two
 * extra jets when flipped. Runners invert the flip the base class sets.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class HelicopterView : DriveByView
	{
	
	
	}

	public class JetFormationView : DriveByView
	{
		[SerializeField]
		protected tk2dSprite _secondSprite;
		
		[SerializeField]
		protected tk2dSprite _thirdSprite;


		public override void Init (Transform container, bool flip)
		{
			base.Init (container, flip);

			ResetAnimationStartFrame(_sprite);
			ResetAnimationStartFrame(_secondSprite);
			ResetAnimationStartFrame(_thirdSprite);

			if(flip) {
				FlipSprite(_secondSprite);
				FlipSprite(_thirdSprite);
			}
		}


		private void FlipSprite(tk2dSprite sprite) {
			sprite.FlipX = true;
			Vector3 pos = sprite.gameObject.transform.localPosition;
			// Mirrors the jet's local offset, so the formation keeps its shape when heading the
			// other way.
			pos.x *= -1;
			sprite.gameObject.transform.localPosition = pos;
		}
		
		private void ResetAnimationStartFrame(tk2dSprite sprite) {
			tk2dSpriteAnimator animator = sprite.gameObject.GetComponent<tk2dSpriteAnimator>();
			if(animator != null) {
				tk2dSpriteAnimationClip clip = animator.GetClipByName("idle");
				animator.PlayFromFrame("idle", UnityEngine.Random.Range(1, clip.frames.Length + 1));
			}
		}

	}

	public class JetView : DriveByView
	{
	}
	

	public class RunnerView : DriveByView
	{
		public override void Init(Transform container, bool flip) {
			base.Init(container, flip);

			// Inverts the sprite flip that base.Init applied.
			_sprite.FlipX = !flip;
		}


	}

}
