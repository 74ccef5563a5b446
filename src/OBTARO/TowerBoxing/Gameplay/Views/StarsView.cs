/*
 * Builds the night-sky layer. StarsView scatters small and big star sprites at spaced random
 * positions and, on a random timer, makes batches of small stars twinkle. StarTwinkleView fades
 * one star's alpha along a cosine curve driven by an iTween value tween. 30 small and 10 big stars
 * are created on the first active Reskin, and later active reskins only move the existing
 * children. Only small stars join the twinkle list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class StarTwinkleView : BaseView
	{
		/// <summary>
		/// Looked up lazily on the first Twinkle.
		/// </summary>
		private tk2dBaseSprite _sprite;
		
		public void Twinkle(int order) {
			if(_sprite == null) {
				_sprite = gameObject.GetComponent<tk2dBaseSprite>();
			}
			
			// Stops any running tween, so a star picked again restarts its twinkle instead of
			// running two tweens.
			iTween.Stop(gameObject);

			
			// Tweens 0 to 1 over 0.75 seconds, delayed 0.1 second per order, and calls TwinkleStar
			// by name with each value.
			iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.75f, "delay", 0.1f * order,
			                                       "onupdatetarget", gameObject, "onupdate", "TwinkleStar"));
		}



			
		/// <summary>
		/// Alpha is the cosine of 2π times the value: 1 at 0, 0 at 0.25, and back to 1 at 1.
		/// </summary>
		private void TwinkleStar(float value) {
			float arg = 2 * Mathf.PI * value;
			
			Color col = _sprite.color;
			col.a = Mathf.Cos(arg);
			_sprite.color = col;
		}

	}

	public class StarsView : BaseView
	{
		private float _twinkleTimer = 0;

		private List<StarTwinkleView> _stars = new List<StarTwinkleView>();

		private bool _active = true;

		private float _twinkleDelay = 0.5f;

		public void Reskin(bool active, tk2dBaseSprite prefabBig, tk2dBaseSprite prefabSmall) {
			
			_active = active;
			this.gameObject.SetActive(active);

			if(active) {
				// The minimum spacing between stars is 10 pixels in world units.
				float bufferSize = 10 * GameplaySettings.PixelScale;

				List<Vector2> positions = new List<Vector2>();

				const int normalStarCount = 30;
				const int bigStarCount = 10;
				
				// No children means the stars have not been created yet; otherwise the existing
				// ones are repositioned.
				if(transform.childCount < 1) {
					for(int i = 0; i < 2; i++) {
						int count = 0;
						tk2dBaseSprite prefab = null; 
						switch(i) {
							case 0:
							count = normalStarCount;
							prefab = prefabSmall;
							break;
							case 1:
							count = bigStarCount;
							prefab = prefabBig;
							break;
						}

						for(int j = 0; j < count; j++) {
							int attempts = 0;
							Vector2 pos = Vector2.zero;

							// Samples x across the screen width and y between -120 and 0 pixels,
							// retrying up to 20 times for a spot at least bufferSize from every
							// placed star. After 20 tries, the last sample is used.
							while(PositionNotAvailable( pos = new Vector2(Random.Range(0, MonoSingleton<AdjustCamera>.instance.ScreenWidth), Random.Range(-120,0)) * GameplaySettings.PixelScale, positions, bufferSize) && attempts < 20) {
								attempts++;
							}


							
							tk2dBaseSprite star = Instantiate(prefab) as tk2dBaseSprite;
							star.transform.parent = this.transform;
							
							
							star.transform.localPosition = pos;
							positions.Add(pos);

							// Only small stars, from the first pass, are made to twinkle.
							if(i == 0) {
								_stars.Add(star.gameObject.AddComponent<StarTwinkleView>());
							}

						}
					}
				}else {
					foreach(tk2dBaseSprite star in transform.GetComponentsInChildren<tk2dBaseSprite>()) {
						int attempts = 0;
						Vector2 pos = Vector2.zero;
						while(PositionNotAvailable( pos = new Vector2(Random.Range(0, MonoSingleton<AdjustCamera>.instance.ScreenWidth), Random.Range(-120, 0)) * GameplaySettings.PixelScale, positions, bufferSize) && attempts < 20) {
							attempts++;
						}

						star.transform.localPosition = pos;
						positions.Add(pos);
					}
				}
			 
												 
			}
		}

		/// <summary>
		/// Only resets the twinkle timer.
		/// </summary>
		public void Init() {
			_twinkleTimer = 0;
		}

		public override void Draw (float deltaTime)
		{
			if(_active) {
			_twinkleTimer += deltaTime;
			if(_twinkleTimer >= _twinkleDelay) {
					// Picks 10 random small stars, possibly repeating one, with staggered delays;
					// a repeated star restarts with the later delay.
					for(int i = 0; i < 10; i++) {
						_stars[Random.Range(0, _stars.Count)].Twinkle(i);
					}
					_twinkleTimer = 0;
					// The next batch comes after 0.5 to 1.5 seconds.
					_twinkleDelay = Random.Range(0.5f, 1.5f);
				}
			}			
		}

		/// <summary>
		/// Returns true if any placed star is closer than minDistance; an empty list returns false.
		/// </summary>
		private bool PositionNotAvailable(Vector2 position, List<Vector2> positions, float minDistance) {
			foreach(Vector2 pos in positions) {
				if(Vector2.Distance(pos, position) < minDistance) {
					return true;
				}
			}

			return false;
		}

	}
}
