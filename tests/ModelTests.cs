// Rules of the gameplay models: Block hits and types, Building floors, Character timer and levels.
using System;
using System.Collections.Generic;
using OBTARO.TowerBoxing.Gameplay.Models;
using Xunit;

namespace TowerBoxingTests
{
	public class ModelTests
	{
		[Fact]
		public void GenericBlockTakesOneHitSpecialTwoArmoredThree()
		{
			// A block made with these arguments is Generic, has a balcony and no graphics name.
			Block generic = new Block(1, true, true, false);
			Assert.Equal(BlockType.Generic, generic.Type);
			Assert.Equal(string.Empty, generic.GraphicsName);
			Assert.True(generic.HasBalcony);
			Assert.True(generic.Attack());
			Assert.True(generic.Attack()); // already broken: still broken, health stays 0
			Assert.Equal(0f, generic.Health);

			// A fixed seed makes the 200 random blocks the same on every run, and this run
			// includes both two-hit and three-hit types.
			UnityEngine.Random.seed = 3;
			bool armored = false, other = false;
			for (int i = 0; i < 200; i++)
			{
				Block block = new Block(-1, true, false, true);
				int hits = block.Type == BlockType.Armored ? 3 : 2;
				armored |= hits == 3;
				other |= hits == 2;
				Assert.NotEqual(BlockType.Generic, block.Type);
				Assert.NotEqual(BlockType.Russiandoll, block.Type);
				Assert.Equal(block.Type.ToString().ToLower(), block.GraphicsName);
				Assert.True(block.Special);
				Assert.Equal(hits == 3, block.SuperSpecial);
				Assert.False(block.Attack());
				// After one hit the health is (hits - 1) / hits: 1/2 for two-hit blocks and 2/3
				// for armored ones.
				Assert.Equal((hits - 1f) / hits, block.Health, 4);
				if (hits == 3)
					Assert.False(block.Attack());
				Assert.True(block.Attack());
				Assert.Equal(0f, block.Health);
			}
			Assert.True(armored && other);
		}

		[Fact]
		public void BottomFloorFallsOnlyWhenBrokenAndTheTowerShiftsDown()
		{
			UnityEngine.Random.seed = 1;
			Building building = new Building(12);
			// The cast gives the building's own array, so the shift is seen in place through the
			// same array.
			Block[] floors = (Block[])building.Blocks;
			// Floor 0 is swapped for a block that the first attack doesn't remove.
			floors[0] = new Block(1, false, false, true);
			Block bottom = floors[0], second = floors[1], top = floors[11];

			Assert.Null(building.AttackFirstFloor());
			Assert.Same(bottom, floors[0]);
			Block removed;
			// Attacks until the bottom block falls, which returns it.
			while ((removed = building.AttackFirstFloor()) == null) { }

			Assert.Same(bottom, removed);
			Assert.Same(second, floors[0]);
			Assert.Equal(second.ID, building.FirstFloorID);
			Assert.Same(top, floors[10]);
			Assert.NotNull(floors[11]);
			Assert.DoesNotContain(floors[11], new List<Block>(floors).GetRange(0, 11));
		}

		[Fact]
		public void FirstTwoFloorsAreSafeAndNoBalconySitsOverOneOnTheOtherSide()
		{
			// Twenty seeds with sixty removals each, checking every pair of neighbouring floors
			// after each removal.
			for (int seed = 1; seed <= 20; seed++)
			{
				UnityEngine.Random.seed = seed;
				Building building = new Building(12);
				Block[] floors = (Block[])building.Blocks;
				Assert.False(floors[0].HasBalcony || floors[0].HasCoin || floors[1].HasBalcony || floors[1].HasCoin);
				for (int removal = 0; removal < 60; removal++)
				{
					for (int i = 1; i < floors.Length; i++)
						Assert.False(floors[i].HasBalcony && floors[i - 1].HasBalcony && floors[i].Direction != floors[i - 1].Direction);
					building.AttackFirstFloor();
				}
			}
		}

		// Floors (before the shift) holding the only left / right balcony, -1 for none. After the shift the new
		// top floor is 11 floors above index 0: a side with no balcony within 7 floors gets one.
		[Theory]
		[InlineData(-1, -1, 1, true)]   // both sides too far: the right side wins
		[InlineData(4, 5, -1, true)]    // left 8 floors away is forced, right exactly 7 is not
		[InlineData(-1, 11, -1, false)] // forced left is dropped over a right balcony
		public void BalconyIsForcedOnASideWithoutOneForTooLong(int leftFloor, int rightFloor, int direction, bool balcony)
		{
			Building building = new Building(12);
			Block[] floors = (Block[])building.Blocks;
			// Every floor faces 1 with no balcony, except the chosen floors. The left one faces -1
			// and both get a balcony.
			for (int i = 0; i < floors.Length; i++)
				floors[i] = new Block(i == leftFloor ? -1 : 1, i == leftFloor || i == rightFloor, false, false);

			// The plain one-hit floor 0 comes off at once and a new top floor is made. Example for
			// the second case: left at 4 ends up 8 floors below the top, and right at 5 ends up
			// exactly 7 below.
			Assert.NotNull(building.AttackFirstFloor());

			Assert.Equal(direction, floors[11].Direction);
			Assert.Equal(balcony, floors[11].HasBalcony);
		}

		[Theory]
		[InlineData(0, 21)]
		[InlineData(45, 9)] // the level counts up to 30 only
		public void SpecialFloorsKeepTheirDistanceWhichShrinksWithLevel(int level, int minimumGap)
		{
			UnityEngine.Random.seed = 7;
			Building building = new Building(12);
			// The level is passed in through Update with no time elapsed.
			building.Update(0f, level);
			Block[] floors = (Block[])building.Blocks;
			List<int> specials = new List<int>();
			for (int made = 0; made < 3000;)
			{
				Block top = floors[11];
				building.AttackFirstFloor();
				// A hit that broke nothing leaves the same top floor, and it is not counted as
				// made.
				if (floors[11] == top)
					continue;
				if (floors[11].Special)
					specials.Add(made);
				made++;
			}

			int smallest = int.MaxValue;
			for (int i = 1; i < specials.Count; i++)
				smallest = Math.Min(smallest, specials[i] - specials[i - 1]);
			// Compares the smallest gap, in floors made, between two special floors on top.
			Assert.Equal(minimumGap, smallest);
		}

		[Fact]
		public void TimerDrainsRefillsAndKillsOnceWhenItRunsOut()
		{
			Character character = new Character(1);
			List<bool> deaths = new List<bool>();
			character.Die += deaths.Add;

			// The bar starts half full.
			Assert.Equal(0.5f, character.TimerBar);
			character.Update(1f);
			Assert.Equal(0.4f, character.TimerBar, 4); // 0.2 per second at level 1
			character.RegisterBlockRemoval();
			Assert.Equal(0.42f, character.TimerBar, 4); // +0.04 at level 1
			// 39 more removals at 0.04 each make 0.42 + 1.56 = 1.98.
			for (int i = 0; i < 39; i++)
				character.RegisterBlockRemoval();
			Assert.True(character.TimerBar > 1f);
			character.Update(0f);
			Assert.Equal(1f, character.TimerBar); // clamped on the next Update

			// One hundred seconds empties the bar and kills the character. The next Update changes
			// nothing, so Die fires once, with true.
			character.Update(100f);
			character.Update(1f);
			Assert.Equal(0f, character.TimerBar);
			Assert.False(character.Alive);
			Assert.Equal(new List<bool> { true }, deaths);

			// Reset restores the starting bar, level and score.
			character.Reset();
			Assert.True(character.Alive);
			Assert.Equal(0.5f, character.TimerBar);
			Assert.Equal(1, character.Level);
			Assert.Equal(0, character.Score);
		}

		[Fact]
		public void DeadCharacterIgnoresAttacksMovesAndASecondKill()
		{
			Character character = new Character(1);
			List<bool> deaths = new List<bool>();
			character.Die += deaths.Add;
			character.PrepareForAttack(-1);
			Assert.Equal(-1, character.Attack());

			// Only the first kill counts, and after it attacks, moves and direction changes are
			// ignored.
			character.Kill(false);
			character.Kill(true);
			character.PrepareForAttack(-1);
			character.ChangeDirection(-1);

			Assert.Equal(new List<bool> { false }, deaths);
			Assert.False(character.PreparedForAttack);
			Assert.Equal(0, character.Attack());
			Assert.Equal(1, character.Direction);
		}

		[Fact]
		public void LevelRisesEvery20BlocksAndTheBarDrainsFaster()
		{
			Character character = new Character(-1);
			List<int> levels = new List<int>();
			character.LevelUp += levels.Add;
			for (int i = 0; i < 19; i++)
				character.RegisterBlockRemoval();
			Assert.Empty(levels);
			// Sixty removals in all cross 20, 40 and 60, giving levels 2, 3 and 4.
			for (int i = 0; i < 41; i++)
				character.RegisterBlockRemoval();
			Assert.Equal(new List<int> { 2, 3, 4 }, levels);
			Assert.Equal(60, character.Score);

			// The removals filled the bar past what three seconds drain at level 4, so it still
			// clamps to 1.
			character.Update(3f);
			Assert.Equal(1f, character.TimerBar);
			character.Update(1f);
			Assert.Equal(0.8f, character.TimerBar, 4); // 0.4 per second at level 4
		}
	}
}
