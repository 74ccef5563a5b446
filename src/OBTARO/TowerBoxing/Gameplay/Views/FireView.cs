/*
 * Starts the idle animation at a random frame, so several fires placed together do not animate in
 * step.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class FireView : BaseView
	{
		void Start() {		
			tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
			if(animator != null) {
				tk2dSpriteAnimationClip clip = animator.GetClipByName("idle");
				animator.PlayFromFrame("idle", Random.Range(1, clip.frames.Length + 1));
			}
		}
	}
}
