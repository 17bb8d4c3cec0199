// Ship abilities: each one cast by a bot (CastLike through Bot.MakeAbilityShot and the
// AbilityManager), the chargeable 5x5 barrage, the sonar against stealth, and the player's taps.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Most tests call Placement first so a game scene is running. Armed then makes a fresh own
	/// field at x 20 and an enemy field at x 30 from Fields configs, puts one ship carrying the
	/// named ability on the own field, and parses a bot for that pair. Shoot pre-fires rectangles
	/// of the enemy so only chosen cells stay open, the bot's MakeAbilityShot or MakeShot acts, and
	/// Line, Warnings and the mark and cell helpers read the outcome back. The sonar and player-tap
	/// tests go through the host's commands and the show output instead of the bot.
	/// </summary>
	public class AbilityTests : GameTest
	{
		/// <summary>
		/// Replaced on every Armed call, so Shoot, Line and the asserts always act on the latest
		/// pair of fields and the latest armed ship.
		/// </summary>
		Field self, enemy;
		Ship armed;

		/// <summary>New fields (the enemy's from Fields/enemyField) and a bot whose only ship carries the ability.</summary>
		Bot Armed(string difficulty, string ability, string ship, int x, int y, Ship.Orientation direction, int enemyField = 1)
		{
			self = NewField(1, 20);
			enemy = NewField(enemyField, 30);
			armed = NewShip(ship, self, x, y, direction);
			Assert.True(self.TrySet(armed));
			// Set after TrySet and before Bot.Parse, so the bot built next finds this ability on
			// its one ship; the failure cases check that ship's AbilityUsed flag.
			armed.AbilityHandler.Ability = Level.AbilityFactory.Create(ability);
			return Bot.Parse(difficulty, self, enemy);
		}

		void Shoot(Point from, Point to)
		{
			// PointsBetween covers the whole rectangle between the two corners: (0,4) to (9,6)
			// shoots all 30 cells of rows 4 to 6.
			foreach (var p in Point.PointsBetween(from, to))
				enemy.Shot(p);
		}

		static string Line(Field field, int y)
		{
			// Ten characters for columns 0 to 9 of row y: '.' where SupportsShot is still true,
			// 'x' where it is not.
			return new string(Enumerable.Range(0, 10).Select(x => field.PointToCell(new Point(x, y)).SupportsShot ? '.' : 'x').ToArray());
		}

		static int Warnings()
		{
			// All skips inactive marks, so this drops back to 0 once the barrage has fired or been
			// called off.
			return All<Mark>().Count(m => m.Type == MarkType.Warning);
		}

		[Fact]
		public void TorpedoTakesARowInItsShipsRangeByDifficultyAndStopsAtAShip()
		{
			Placement();
			// Armed runs inside the loop, so each difficulty starts from new fields and none sees
			// the previous one's shots.
			foreach (var difficulty in new[] { "Easy", "Normal", "Hard" })
			{
				var bot = Armed(difficulty, "Torpedo", "AdvancedShip3", 0, 6, Ship.Orientation.Vertical);
				Shoot(new Point(8, 4), new Point(9, 4));
				Shoot(new Point(0, 5), new Point(4, 5));
				Shoot(new Point(0, 6), new Point(2, 6));
				// With the pre-shots, row 4 reads '........xx', row 5 'xxxxx.....' and row 6
				// 'xxx.......', and this Ship1 sits at (3,4).
				Assert.True(enemy.TrySet(NewShip("Ship1", enemy, 3, 4)));
				var before = Enumerable.Range(0, 10).Select(y => Line(enemy, y)).ToList();
				bot.MakeAbilityShot();
				var changed = Enumerable.Range(0, 10).Where(y => Line(enemy, y) != before[y]).ToList();
				// Exactly one row changes, and it lies between rows 4 and 6 whatever the
				// difficulty.
				Assert.Single(changed);
				Assert.InRange(changed[0], 4, 6);
				// Normal fires columns 3 to 7 of row 4, ending on the Ship1 at (3,4); Hard fires
				// columns 5 to 9 of row 5, filling it.
				if (difficulty == "Normal")
					Assert.Equal("...xxxxxxx", Line(enemy, 4));
				if (difficulty == "Hard")
					Assert.Equal("xxxxxxxxxx", Line(enemy, 5));
			}
			var last = Armed("Easy", "Torpedo", "AdvancedShip3", 0, 6, Ship.Orientation.Vertical);
			// All 30 cells of rows 4 to 6 are shot, so the Easy torpedo has no row left and the
			// ability stays unused.
			Shoot(new Point(0, 4), new Point(9, 6));
			last.MakeAbilityShot();
			Assert.False(armed.AbilityHandler.AbilityUsed);
		}

		[Fact]
		public void SonarMarksTheShipsInItsBlockUnlessAStealthShipSpoofsIt()
		{
			Placement();
			// The fixture resets this to false before each test; this test turns it on before
			// tapping the sonar.
			InGameController.permissionCollider = true;
			string[] grids = new string[2];
			for (int i = 0; i < 2; i++)
			{
				Armed("Easy", "Sonar", "AdvancedShip2", 0, 0, Ship.Orientation.Horizontal);
				// Both passes' fields stay in the scene, so the second pass moves its enemy to x
				// 50 and its grid is read further down the same show output.
				enemy.transform.position = new Vector3(30 + 20 * i, 0);
				Assert.True(enemy.TrySet(NewShip("Ship2", enemy, 0, 0)));
				// Pass 0 hides a plain Ship1 at (0,2); pass 1 puts an AdvancedShip1 with the
				// Stealth ability there instead.
				var spy = NewShip(i == 0 ? "Ship1" : "AdvancedShip1", enemy, 0, 2);
				spy.AbilityHandler.Ability = i == 0 ? null : Level.AbilityFactory.Create("Stealth");
				Assert.True(enemy.TrySet(spy));
				var sonar = (ActiveAbility)armed.AbilityHandler.Ability;
				sonar.Enable(new AbilityConfig(armed, self, enemy));
				// Tapping the sonar object's own position triggers it, and the log shows its
				// sound.
				Assert.Contains("Sound: SonarSound", Run("tap " + At(sonar.transform.position)));
				grids[i] = Grid(Run("show"), 2 + 2 * i);
				Assert.True(armed.AbilityHandler.AbilityUsed);
			}
			// Without stealth the marks sit exactly on the ships: (0,0) and (1,0) of the Ship2 and
			// (0,2) of the Ship1.
			Assert.Equal("??........\n..........\n?.........", grids[0].Substring(0, 32));
			// With stealth there are still three marks, all in the top three rows, but the grid
			// differs, so at least one mark lands elsewhere.
			Assert.Equal(3, grids[1].Count(c => c == '?'));
			Assert.Equal(3, grids[1].Substring(0, 32).Count(c => c == '?'));
			Assert.NotEqual(grids[0], grids[1]);
		}

		[Fact]
		public void MinesGoAroundTheShipOffShipsAndShowWhenShot()
		{
			Placement();
			// AdvancedShip4 at (0,0) horizontal covers (0,0) to (3,0); its three mines go on the
			// own field, inside (0,0)-(3,2) and off the ship.
			Armed("Hard", "Mines", "AdvancedShip4", 0, 0, Ship.Orientation.Horizontal).MakeAbilityShot();
			var mined = Cells(self).Where(c => c.HasMine).ToList();
			Assert.Equal(3, mined.Count);
			Assert.All(mined, c => Assert.True(c.PositionP.Between(new Point(0, 0), new Point(3, 2)) && !c.HasShip));
			// Mines stay unmarked until shot; shooting one counts as no hit and leaves one Mine
			// mark on that cell.
			Assert.Equal(0, All<Mark>().Count(m => m.Type == MarkType.Mine));
			Assert.True(self.Shot(mined[0].PositionP).NoHits);
			Assert.Equal(mined[0].PositionP, self.VectorToPoint(All<Mark>().Single(m => m.Type == MarkType.Mine).transform.position));
		}

		[Fact]
		public void AoE4x4FiresFiveCellsOfA4x4ZoneAndNormalSearchesForOne()
		{
			Placement();
			var bot = Armed("Normal", "AoE4x4", "AdvancedShip2", 0, 0, Ship.Orientation.Horizontal);
			// Only columns 0 and 1 stay open, so every newly fired cell has X below 2.
			Shoot(new Point(2, 0), new Point(9, 9));
			bot.MakeAbilityShot();
			var fired = Cells(enemy).Where(c => !c.SupportsShot && c.PositionP.X < 2).Select(c => c.PositionP).ToList();
			// Five cells spanning fewer than four rows, within the two open columns, fit one 4x4
			// zone.
			Assert.Equal(5, fired.Count);
			Assert.True(fired.Max(p => p.Y) - fired.Min(p => p.Y) < 4);
			bot = Armed("Easy", "AoE4x4", "AdvancedShip2", 0, 0, Ship.Orientation.Horizontal);
			Shoot(new Point(0, 0), new Point(9, 8));
			// Only (6,9) to (9,9) remain open, four cells in a single row, and the Easy bot leaves
			// the ability unused.
			Shoot(new Point(0, 9), new Point(5, 9));
			bot.MakeAbilityShot();
			Assert.False(armed.AbilityHandler.AbilityUsed);
		}

		[Fact]
		public void AoE5x5FiresATurnLaterWithWarningsAndFailsWhenItsShipSinks()
		{
			Placement();
			var bot = Armed("Hard", "AoE5x5", "AdvancedShip4", 2, 2, Ship.Orientation.Horizontal);
			// Columns 0 to 4 are pre-shot on every row, so row 0 reads 'xxxxx.....'.
			Shoot(new Point(0, 0), new Point(4, 9));
			bot.MakeAbilityShot();
			// The ability only raises warnings; row 0 is unchanged until the next turn.
			Assert.True(Warnings() > 0);
			Assert.Equal("xxxxx.....", Line(enemy, 0));
			// The following MakeShot sets the barrage off: row 4 fills up, row 5 stays as before
			// and the warnings go.
			bot.MakeShot();
			Assert.Equal("xxxxxxxxxx", Line(enemy, 4));
			Assert.Equal("xxxxx.....", Line(enemy, 5));
			Assert.Equal(0, Warnings());
			bot = Armed("Easy", "AoE5x5", "AdvancedShip4", 2, 2, Ship.Orientation.Horizontal);
			// Every non-ship cell of the own field is shot, leaving only the AdvancedShip4 at
			// (2,2)-(5,2); the miss count taken next shows the ability fires nothing yet.
			foreach (var cell in Cells(self).Where(c => !c.HasShip))
				self.Shot(cell.PositionP);
			int misses = All<Mark>().Count(m => m.Type == MarkType.Miss);
			bot.MakeAbilityShot();
			Assert.Equal(4, Warnings());
			Assert.Equal(misses, All<Mark>().Count(m => m.Type == MarkType.Miss));
			// The always-false predicate lets the shot run over all four cells of the armed ship,
			// sinking it, which clears its four warnings.
			self.Shot(c => false, Point.PointsBetween(new Point(2, 2), new Point(5, 2)));
			Assert.Equal(0, Warnings());
			bot.MakeShot();
			// Only the bot's ordinary shot reaches the enemy; the cancelled barrage adds no cells.
			Assert.Equal(1, Cells(enemy).Count(c => !c.SupportsShot));
		}

		[Fact]
		public void SubmarineFiresAColumnFromAStripOfDeadCellsOrIsDisabled()
		{
			Placement();
			var bot = Armed("Normal", "Submarine", "AdvancedShip2", 0, 0, Ship.Orientation.Horizontal, 3);
			// Fields/3 has islands at (3..6, 0); a column from row 1 ends at the ships in columns 3 and 5.
			Assert.True(enemy.TrySet(NewShip("Ship1", enemy, 3, 5)));
			Assert.True(enemy.TrySet(NewShip("Ship1", enemy, 5, 5)));
			bot.MakeAbilityShot();
			// Cells off the map are left out, so only the column the submarine fires is counted.
			var fired = Cells(enemy).Where(c => c.InMap && !c.SupportsShot).Select(c => c.PositionP).ToList();
			int x = fired[0].X;
			Assert.InRange(x, 3, 6);
			Assert.All(fired, p => Assert.Equal(x, p.X));
			// A column at x 3 or 5 runs rows 1 to 5, ending on that column's Ship1; at x 4 or 6 it
			// runs rows 1 to 9.
			Assert.Equal(Enumerable.Range(1, x % 2 == 1 ? 5 : 9), fired.Select(p => p.Y));
			// On the default Fields/1 enemy the Easy bot leaves the submarine unused.
			Armed("Easy", "Submarine", "AdvancedShip2", 0, 0, Ship.Orientation.Horizontal).MakeAbilityShot();
			Assert.False(armed.AbilityHandler.AbilityUsed);
		}

		[Fact]
		public void PlayerTapsOnShotCellsAreIgnoredAndATapAwayCancelsTheAbility()
		{
			// The Advanced type gives the player's fleet ships with abilities, one of them AoE4x4.
			Battle("Easy", "Advanced");
			var enemy = Fields[1];
			var miss = Tap(enemy, Cells(enemy).First(c => !c.HasShip).PositionP);
			// The first tap fires nothing; after HelpNextBtn and a wait the same tap fires, and
			// the marks counted next are the baseline.
			Assert.DoesNotContain("Cannon fired", Run(miss));
			Run("click HelpNextBtn", "wait 1.1", miss, "wait 0.5");
			var marks = All<Mark>().Length;
			// Tapping a cell already shot fires nothing and adds no mark.
			Assert.DoesNotContain("Cannon fired", Run(miss, "wait 0.5"));
			Assert.Equal(marks, All<Mark>().Length);
			var ship = Fields[0].Ships.First(s => s.AbilityHandler.Ability is AoE4x4Ability);
			// Tapping the ship selects its ability, which the skill text then names.
			Assert.Contains("SkillTxt: Salvo 4x4", Run("tap " + At(ship.transform.position), "show"));
			var far = Tap(enemy, new Point(9, 9));
			// A tap on (9,9) cancels the selection: the skill text resets, no ability object is
			// placed, no mark is added and the ability stays unused.
			var shown = Run(far, "show");
			Assert.Contains("SkillTxt: No skill selected", shown);
			Assert.DoesNotContain("ability AoE4x4Ability(Clone) at", shown);
			Assert.Equal(marks, All<Mark>().Length);
			Assert.False(ship.AbilityHandler.AbilityUsed);
			NoExceptions();
		}
	}
}
