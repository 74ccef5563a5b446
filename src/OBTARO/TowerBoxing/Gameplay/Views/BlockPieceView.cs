/*
 * Gives one fragment of a destroyed block its own cell of the block's sprite, places it in a grid,
 * and launches it as a physics body with a random impulse and spin. After its first collision,
 * each FadeOut call from the owning block advances a randomly delayed timer and fades the fragment
 * out over one second.
 */
using UnityEngine;

namespace OBTARO.TowerBoxing.Gameplay.Views
{
	public class BlockPieceView : MonoBehaviour
	{
		#region Fields
		
		/// <summary>
		/// Set by the first 2D collision of any kind, not only with the ground; until then FadeOut
		/// leaves the fragment fully opaque.
		/// </summary>
		private bool _hitTheGround;
		private float _lifeTime;
		private tk2dSpritePiece _sprite;
		
		#endregion
		
		#region Methods
		
		public void Init(int piecesNumber, int piece, tk2dSprite baseSprite, int direction)
		{
			int sides = MathHelper.NumberOfSides(piecesNumber);
			float spritePieceWidth = baseSprite.GetBounds().size.x / sides;
			// Both axes divide by the same side count, so the sprite is cut into a sides-by-sides
			// grid; e.g. bounds 60 by 30 with 3 sides give 20 by 10 cells.
			float spritePieceHeight = baseSprite.GetBounds().size.y / sides;
			float offsetX = spritePieceWidth * (sides - 1) * 0.5f;
			float offsetY = spritePieceHeight * (sides - 1) * 0.5f;
			Point location = MathHelper.PieceLocation(piecesNumber, piece);

			// Column comes from location.x and row from location.y, as the piece's UV cell; the
			// offsets centre the grid, e.g. 3 sides gives pieces at -1, 0 and +1 widths.
			transform.localPosition = new Vector3(location.x * spritePieceWidth - offsetX, location.y * spritePieceHeight - offsetY, 0.0f);
			
			_sprite = tk2dSpritePiece.AddComponent(gameObject, baseSprite.Collection, baseSprite.spriteId, piecesNumber, piece);
			_sprite.SortingOrder = baseSprite.SortingOrder + 1;
			// Each fragment gets a random size from a quarter of full scale up to full scale.
			_sprite.scale = Vector3.one * (0.25f + Random.value * 0.75f);
			
			gameObject.AddComponent<BoxCollider2D>();
			Rigidbody2D rigidBody = gameObject.AddComponent<Rigidbody2D>();
			rigidBody.mass = GameplaySettings.BlockPieceMass;
			rigidBody.gravityScale = GameplaySettings.BlockPieceGravityScale;
			
			// The angle is measured from straight up and runs from 0.05π to 0.5π radians, so the
			// impulse points up and out toward direction's sign, at most level; direction 0 sends
			// it straight up.
			float forceAngle = (0.05f * Mathf.PI + Random.value * Mathf.PI * 0.45f) * direction;
			Vector2 force = new Vector2(Mathf.Sin(forceAngle), Mathf.Cos(forceAngle));
			rigidBody.AddForce(force * GameplaySettings.BlockPieceForce, ForceMode2D.Impulse);
			rigidBody.AddTorque(Random.Range(-GameplaySettings.BlockPieceRotationSpeed, GameplaySettings.BlockPieceRotationSpeed));
			
			// _lifeTime starts at zero, so this puts it in (-1, 0]; FadeOut clamps the negative
			// part, which delays the fade by up to a second after landing.
			_lifeTime -= Random.value;
		}
		
		public bool FadeOut(float deltaTime)
		{
			bool complete = false;
			if (_hitTheGround)
			{
				_lifeTime += deltaTime;
				// E.g. a start of -0.3 keeps full alpha for 0.3 s after landing, then alpha
				// reaches 0 at 1.3 s and FadeOut returns true from then on.
				float show = _lifeTime / 1.0f;
				if (show < 0.0f)
				{
					show = 0.0f;
				}
				if (show >= 1.0f)
				{
					show = 1.0f;
					complete = true;
				}
				
				Color c = _sprite.color;
				c.a = 1.0f - show;
				_sprite.color = c;					
			}
			return complete;
		}
		
		private void OnCollisionEnter2D(Collision2D coll)
		{
			_hitTheGround = true;
		}
		
		#endregion
	}
}
