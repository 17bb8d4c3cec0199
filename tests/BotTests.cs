// The computer player: the HitAssistant's bookkeeping, each bot's choice of cell, the bot by name
// and the stars PvEManager gives at the end of a battle.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The HitAssistant and bot tests build fields with NewField and drive a Bot made by Bot.Parse
	/// directly, feeding it an opening hit through HandleResults where needed and counting fired
	/// cells with Fired. The stars test instead plays quick battles through the host's commands via
	/// EndWith, which sinks chosen player ships before winning or losing, and reads the end screen
	/// from the show output and PvEManager.stars.
	/// </summary>
	public class BotTests : GameTest
	{
		static int Fired(Field field)
		{
			// Only cells inside the map that can no longer be shot are counted.
			return Cells(field).Count(c => c.InMap && !c.SupportsShot);
		}

		[Fact]
		public void HitAssistantTracksWoundedShipsAndStrikesBufferCells()
		{
			Placement();
			var field = NewField(2, 20);
			var ship = NewShip("Ship2", field, 4, 4);
			Assert.True(field.TrySet(ship));
			var hits = new HitAssistant(field);
			// (0,9) of Fields/2 counts as shot before anything is fired, while open sea such as
			// (3,3) does not.
			Assert.True(hits.AlreadyShooted(new Point(0, 9)));
			Assert.False(hits.AlreadyShooted(new Point(3, 3)));
			hits.Add(new Point(0, 0));
			// A miss is not tracked; only hits enter the list.
			Assert.Equal(0, hits.Count);
			field.Shot(new Point(4, 4));
			hits.Add(new Point(4, 4));
			Assert.Equal(new[] { new Point(4, 4) }, hits.Current);
			field.Shot(new Point(5, 4));
			hits.Add(new Point(5, 4));
			// The second hit sinks the Ship2 at (4,4)-(5,4), which empties the wounded list.
			Assert.Equal(0, hits.Count);
			Assert.False(hits.AlreadyShooted(new Point(3, 3)));
			// The ring around the sunk ship, (3,3) to (6,5), is struck off only after
			// RemoveExtraShots; (7,5) lies outside it.
			hits.RemoveExtraShots();
			Assert.True(hits.AlreadyShooted(new Point(3, 3)));
			Assert.True(hits.AlreadyShooted(new Point(6, 5)));
			Assert.False(hits.AlreadyShooted(new Point(7, 5)));
		}

		[Fact]
		public void EasyBotShootsEverySeaCellOnceAndNeverAnIsland()
		{
			Placement();
			var enemy = NewField(2, 20);
			Assert.True(enemy.TrySet(NewShip("Ship1", enemy, 9, 9)));
			var bot = Bot.Parse("Easy", NewField(1, 30), enemy);
			// 96 shots give 96 fired cells, so no cell is shot twice, and the Ship1 at (9,9) is
			// among them.
			for (int i = 0; i < 96; i++)
				bot.MakeShot();
			Assert.Equal(96, Fired(enemy));
			Assert.True(enemy.IsEverybodyDead);
		}

		[Fact]
		public void NormalBotShootsNextToAHitThenAlongTheShip()
		{
			Placement();
			var enemy = NewField(1, 20);
			var ship = NewShip("Ship4", enemy, 3, 5);
			Assert.True(enemy.TrySet(ship));
			var bot = Bot.Parse("Normal", NewField(1, 30), enemy);
			// The opening hit on (4,5) of the Ship4 at (3,5)-(6,5) is handed in before the bot's
			// own shots.
			bot.HandleResults(enemy.Shot(new Point(4, 5)));
			for (int i = 0; i < 10 && ship.Health.Alive; i++)
				bot.MakeShot();
			Assert.True(ship.Health.Dead);
			// The allowed cells are the hit's two vertical neighbours and row 5 from column 2 to
			// 7, one past each end of the ship.
			var near = new[] { new Point(4, 4), new Point(4, 6) }.Concat(Enumerable.Range(2, 6).Select(x => new Point(x, 5)));
			Assert.All(Cells(enemy).Where(c => !c.SupportsShot), c => Assert.Contains(c.PositionP, near));
		}

		[Fact]
		public void HardBotSkipsTheCellsAroundASunkShipAndUnknownBotsThrow()
		{
			Placement();
			var enemy = NewField(1, 20);
			Assert.True(enemy.TrySet(NewShip("Ship1", enemy, 5, 5)));
			var bot = Bot.Parse("Hard", NewField(1, 30), enemy);
			// The first shot sinks the Ship1 at (5,5) at once.
			bot.HandleResults(enemy.Shot(new Point(5, 5)));
			for (int i = 0; i < 91; i++)
				bot.MakeShot();
			// The 92 fired cells and the 8 untouched neighbours of (5,5) make up all 100 cells.
			Assert.Equal(92, Fired(enemy));
			Assert.All(Point.PointsBetween(new Point(4, 4), new Point(6, 6)).Where(p => !p.Equals(new Point(5, 5))),
				p => Assert.True(enemy.PointToCell(p).SupportsShot));
			// An unknown bot name surfaces as a TypeLoadException.
			Assert.Throws<TypeLoadException>(() => Bot.Parse("Impossible", enemy, enemy));
		}

		/// <summary>A quick battle won (or, with no ship left, lost) with only `alive` of the player's ships afloat.</summary>
		string EndWith(int alive)
		{
			Battle();
			// Ships after the first `alive` are wounded until dead.
			foreach (var ship in Fields[0].Ships.Skip(alive))
				while (ship.Health.Alive)
					ship.Wound();
			var enemy = Fields[1];
			// To win, every enemy ship cell is tapped; with nothing alive, one tap on an empty
			// enemy cell is made instead.
			var cells = alive > 0 ? Cells(enemy).Where(c => c.HasShip) : Cells(enemy).Where(c => !c.HasShip).Take(1);
			return Run(cells.Select(c => Tap(enemy, c.PositionP)).Concat(new[] { "wait 0.1", "show" }).ToArray());
		}

		[Fact]
		public void StarsGoBySurvivingShips()
		{
			// Six ships afloat give 3 stars, three give 2, two give 1, and none gives the lose
			// text and 0.
			Assert.Contains("WinBanner, Star1, Star2, Star3", EndWith(6));
			Assert.Equal(3, PvEManager.stars);
			var shown = EndWith(3);
			Assert.Equal(2, PvEManager.stars);
			Assert.Contains("WinBanner, Star1, Star2", shown);
			Assert.DoesNotContain("Star3", shown);
			shown = EndWith(2);
			Assert.Equal(1, PvEManager.stars);
			Assert.Contains("WinBanner, Star1", shown);
			Assert.DoesNotContain("Star2", shown);
			shown = EndWith(0);
			Assert.Equal(0, PvEManager.stars);
			Assert.Contains("LoseTxt: You lose!", shown);
			Assert.DoesNotContain("Star1", shown);
		}
	}
}
