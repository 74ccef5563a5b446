/*
 * Owns the cloud layer. Reskin assigns sprite ids and shows or hides the layer, and Draw moves
 * each cloud only while the layer is active.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class CloudsView : BaseView
	{
		[SerializeField]
		private CloudView[] _clouds;

		private bool _active = true;



		public void Reskin(bool active, int[] cloudSprites) {
			if(active) {
				this.gameObject.SetActive(true);
				
				int cloudSpriteCursor = 0;
				foreach(CloudView cloudView in _clouds) {
					// Ids are assigned round-robin: with three ids and five clouds, the ids used
					// are 0, 1, 2, 0, 1.
					cloudView.SetSprite(cloudSprites[cloudSpriteCursor]);
					cloudSpriteCursor += 1;
					if(cloudSpriteCursor >= cloudSprites.Length) {
						cloudSpriteCursor = 0;
					}
					
				}
				
			}else {
				this.gameObject.SetActive(false);
			}
			
			_active = active;
		}

		public override void Draw (float deltaTime)
		{
			if(_active) {
				foreach(CloudView cloudView in _clouds) {
					cloudView.Draw(deltaTime);
				}
			}
		}
	
	}
}
