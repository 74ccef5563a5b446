/*
 * Renders falling snow from a fixed pool of 70 sprites. Init creates them hidden, then pre-runs
 * 160 steps at 30 fps so snow is already falling on the first real frame. Each active Draw
 * releases at most one flake per spawn delay at a random x, then moves every live flake down while
 * swaying it side to side. Per-flake speed, angle and start x are kept in lists parallel to
 * _particles, so every add or remove must touch all four lists at the same index. Flakes that fall
 * below y -20 return to the pool, and when the pool is empty, spawning is skipped.
 */
using UnityEngine;
using System.Collections.Generic;



namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class SnowMachineView : BaseView
	{
		[SerializeField]
		private tk2dBaseSprite _snowPrefab;

		private float _spawnTimer = 0;

		/// <summary>
		/// Hidden flakes ready for reuse, taken from the front and returned to the back.
		/// </summary>
		private List<tk2dBaseSprite> _pool = new List<tk2dBaseSprite>();
		private List<tk2dBaseSprite> _particles = new List<tk2dBaseSprite>();
		private List<float> _speeds = new List<float>();
		private List<float> _angles = new List<float>();
		private List<float> _startX = new List<float>();

		private bool _active = true;

		/// <summary>
		/// A 0.2-second delay releases up to five flakes per second.
		/// </summary>
		private float _spawnDelay = 0.2f;
		public void Reskin(bool active) {

			_active = active;
			// The _active flag is what stops Draw from working, since Draw is called from outside;
			// the object is also hidden.
			this.gameObject.SetActive(active);
		}

		public void Init() {
							
			for(int i = 0; i < 70; i++) {
				tk2dBaseSprite newParticle = Instantiate(_snowPrefab) as tk2dBaseSprite;
				newParticle.transform.parent = this.transform;
				newParticle.renderer.enabled = false;
				
				_pool.Add(newParticle);
			}

			// 160 steps of 1/30 second simulate about 5.3 seconds of snowfall, and only while the
			// machine is active.
			for(int i = 0; i < 160; i++) {
				Draw(1f / 30f);
			}
  		}


		public override void Draw (float deltaTime)
		{
			if(_active) {
				CreateParticle(deltaTime);
				MoveParticles(deltaTime);
			}
		}
		
		private void CreateParticle(float deltaTime) {
			_spawnTimer += deltaTime;

			if(_spawnTimer >= _spawnDelay) {
				tk2dBaseSprite newParticle = GetParticleFromPool();
				if(newParticle != null) {
					// The flake starts at y 0, at an x anywhere across the screen width, converted
					// from pixels by PixelScale.
					float randomXOffset = Random.Range(0, MonoSingleton<AdjustCamera>.instance.ScreenWidth) * GameplaySettings.PixelScale;
					newParticle.transform.localPosition = new Vector2(randomXOffset, 0);
							
					_particles.Add(newParticle);
					_speeds.Add(Random.Range(0.5f, 1));
					_angles.Add(0);
					_startX.Add(randomXOffset);
				}
			
				_spawnTimer = 0;
			}
		}
		
		private void MoveParticles(float deltaTime) {
			for(int i = _particles.Count - 1; i >= 0; i--) {		
				// The sway angle grows by π/2 times the speed per second, moving x up to 0.2
				// either side of its start.
				_angles[i] += (Mathf.PI * 0.5f * _speeds[i]) * deltaTime;
				
				Vector2 pos = _particles[i].transform.localPosition;
				pos.x = _startX[i] + Mathf.Sin(_angles[i]) * 0.2f;
				// The fall rate is twice the speed, so 1 to 2 units per second.
				pos.y -= (2 * _speeds[i]) * deltaTime;
			
				_particles[i].transform.localPosition = pos;
				
				// Removal happens in the reverse loop, so indices in the four parallel lists stay
				// aligned.
				if(pos.y < -20) {
					AddParticleToPool(_particles[i]);
					_particles.RemoveAt(i);
					_angles.RemoveAt(i);
					_speeds.RemoveAt(i);
					_startX.RemoveAt(i);
				}
			}
		}
		
		private tk2dBaseSprite GetParticleFromPool() {
			if(_pool.Count > 0) {
				tk2dBaseSprite instancedObj = _pool[0];
				_pool.RemoveAt(0);
				instancedObj.renderer.enabled = true;
				return instancedObj;
			}
			return null;		
		}
		
		private void AddParticleToPool(tk2dBaseSprite particle) {

			
			particle.renderer.enabled = false;
			_pool.Add(particle);
		}
	}
}
