// Rules of the helpers: screen ratio classes and the layout of a broken floor's pieces.
using OBTARO.TowerBoxing;
using OBTARO.TowerBoxing.Gameplay.Views;
using UnityEngine;
using Xunit;

namespace TowerBoxingTests
{
	public class HelperTests
	{
		[Theory]
		[InlineData(1024, 768, ScreenRatio.r4x3)]
		[InlineData(768, 1024, ScreenRatio.r4x3)] // portrait 3:4 counts as 4:3
		[InlineData(960, 640, ScreenRatio.r16x9)] // 3:2 and every other ratio
		public void ScreenRatioIsFourThreeEitherWayElseSixteenNine(int width, int height, ScreenRatio ratio)
		{
			int oldWidth = Screen.width, oldHeight = Screen.height;
			Screen.SetResolution(width, height, true);
			try
			{
				Assert.Equal(ratio, ScreenHelper.Ratio);
			}
			finally
			{
				Screen.SetResolution(oldWidth, oldHeight, true);
			}
		}

		[Fact]
		public void BrokenFloorPiecesFillASquareGridRowByRowWhereTheirPartOfTheSpriteIs()
		{
			EngineLoop.Clear();
			tk2dSprite floor = new GameObject("floor").AddComponent<tk2dSprite>();
			floor.SetSprite("castle");
			Vector3 cell = floor.GetBounds().size / 4f;
			for (int i = 0; i < GameplaySettings.BlockPiecesTotal; i++)
			{
				Point p = MathHelper.PieceLocation(GameplaySettings.BlockPiecesTotal, i);
				Assert.Equal(i % 4, p.x);
				Assert.Equal(i / 4, p.y);

				// The piece shows cell (x, y) of the sprite, so it must sit in that cell of the grid.
				BlockPieceView piece = new GameObject("piece").AddComponent<BlockPieceView>();
				piece.Init(GameplaySettings.BlockPiecesTotal, i, floor, 1);
				Assert.Equal(p.x, Mathf.RoundToInt(piece.transform.localPosition.x / cell.x + 1.5f));
				Assert.Equal(p.y, Mathf.RoundToInt(piece.transform.localPosition.y / cell.y + 1.5f));
			}
			Assert.Equal(3, MathHelper.NumberOfSides(10)); // other counts round to the nearest side
			Assert.Equal(4, MathHelper.NumberOfSides(14));
			EngineLoop.Clear();
		}
	}
}
