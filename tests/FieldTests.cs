// The sea's rules: where a ship may be set, how shots and line shots fire, what a shot reports,
// the placement's deck limit and the grid points' text form.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each scene test builds a field from a Fields config with NewField after Placement, sets
	/// ships with TrySet or SpawnShips, and reads the state back through cells, ships and marks.
	/// The deck-limit test drags a dock ship through the host's press, drag and release commands,
	/// and the Point test needs no scene.
	/// </summary>
	public class FieldTests : GameTest
	{
		[Fact]
		public void TrySetRefusesOverlapTouchingOutsideAndIslandsAndSnaps()
		{
			Placement();
			var field = NewField(2, 20);
			var ship = NewShip("Ship3", field, 2, 2);
			// The ship is nudged by (0.2,-0.2); TrySet snaps it back onto point (2,2), which the
			// tolerant == confirms.
			ship.PositionV(ship.PositionV() + new Vector3(0.2f, -0.2f));
			Assert.True(field.TrySet(ship));
			Assert.True(ship.IsOnField);
			Assert.True(field.PointToVector(new Point(2, 2)) == ship.PositionV());
			// The Ship3 covers (2,2) to (4,2), so (4,2) holds it.
			Assert.Same(ship, field.PointToCell(new Point(4, 2)).Ship);
			// Refused: (3,2) overlaps the ship, and (5,3) only touches (4,2) at a corner.
			Assert.False(field.TrySet(NewShip("Ship1", field, 3, 2)));
			Assert.False(field.TrySet(NewShip("Ship1", field, 5, 3)));
			// A Ship2 at (9,6) would reach column 10, off the grid.
			Assert.False(field.TrySet(NewShip("Ship2", field, 9, 6)));
			// The vertical Ship3 at (0,1) and the Ship1 at (1,9) neither overlap nor touch the
			// first ship, so the Fields/2 map itself refuses them.
			Assert.False(field.TrySet(NewShip("Ship3", field, 0, 1, Ship.Orientation.Vertical)));
			Assert.False(field.TrySet(NewShip("Ship1", field, 1, 9)));
			Assert.True(field.TrySet(NewShip("Ship2", field, 4, 9)));
			// (6,2) leaves one free column after (4,2), so it is allowed.
			Assert.True(field.TrySet(NewShip("Ship1", field, 6, 2)));
			field.Remove(ship);
			Assert.False(ship.IsOnField);
			Assert.Null(field.PointToCell(new Point(2, 2)).Ship);
			// Once the Ship3 is removed (3,2) is free, leaving three ships: (4,9), (6,2) and
			// (3,2).
			Assert.True(field.TrySet(NewShip("Ship1", field, 3, 2)));
			Assert.Equal(3, field.Ships.Count());
		}

		[Fact]
		public void SpawnShipsPlacesEveryShipLegallyAndKeepsFixedDirections()
		{
			Placement();
			var field = NewField(3, 20);
			var names = new[] { "Ship4", "Ship3", "Ship3", "Ship2", "Ship2", "Ship2", "Ship1", "Ship1", "Ship1", "Ship1" };
			// A ten-ship fleet on Fields/3; the first four are vertical and marked Fixed, so
			// SpawnShips must not turn them.
			var ships = names.Select((n, i) => Level.Dock.CreateShip(n, i < 4 ? Ship.Orientation.Vertical : Ship.Orientation.Horizontal)).ToList();
			ships.Take(4).ToList().ForEach(s => s.Fixed = true);
			field.SpawnShips(ships);
			Assert.All(ships, s => Assert.True(s.IsOnField));
			Assert.All(ships.Take(4), s => Assert.Equal(Ship.Orientation.Vertical, s.Direction));
			foreach (var ship in ships)
			{
				var body = Enumerable.Range(0, ship.BodyLength).Select(ship.NthBodyPoint).ToList();
				Assert.All(body, p => Assert.False(field.BeyondMap(p)));
				// No body point of one ship may fall inside another ship's buffer area.
				Assert.All(ships.Where(o => o != ship), o => Assert.DoesNotContain(body, p => o.BufferArea.Contains(p)));
			}
		}

		[Fact]
		public void LineShotsSkipShotCellsAndEndAtTheStopCell()
		{
			Placement();
			var field = NewField(1, 20);
			Assert.True(field.TrySet(NewShip("Ship2", field, 5, 4)));
			field.PointToCell(new Point(1, 0)).HasMine = true;
			// (2,4) is shot beforehand, so the line shot skips it.
			field.Shot(new Point(2, 4));
			// Row 4 fires left to right up to the first cell matching the predicate, the ship at
			// (5,4); the second list drops (-1,0), which is off the map, and stops at the mine at
			// (1,0), so (2,0) is never fired.
			var res = field.Shot(c => c.HasShip || c.HasMine, Point.PointsBetween(new Point(0, 4), new Point(9, 4)),
				new[] { new Point(-1, 0), new Point(0, 0), new Point(1, 0), new Point(2, 0) });
			Assert.Equal("(0,4) (1,4) (3,4) (4,4) (5,4) (0,0) (1,0)", string.Join(" ", res.FiredCells.Select(c => c.PositionP)));
			var marks = All<Mark>().ToLookup(m => m.Type, m => field.VectorToPoint(m.transform.position));
			Assert.Equal(new[] { new Point(5, 4) }, marks[MarkType.Wound]);
			Assert.Equal(new[] { new Point(1, 0) }, marks[MarkType.Mine]);
			// Six misses: (2,4) from before, and (0,4), (1,4), (3,4), (4,4) and (0,0) from the
			// line shot.
			Assert.Equal(6, marks[MarkType.Miss].Count());
			// (0,9) of Fields/2 cannot be shot, so nothing fires there.
			Assert.Empty(NewField(2, 30).Shot(new Point(0, 9)).FiredCells);
		}

		[Fact]
		public void ShotResultsReportMissesKillsAndTheLastShip()
		{
			Placement();
			var field = NewField(1, 20);
			var two = NewShip("Ship2", field, 0, 0);
			Assert.True(field.TrySet(two));
			Assert.True(field.TrySet(NewShip("Ship1", field, 5, 5)));
			var res = field.Shot(new Point(9, 9));
			// (9,9) is empty sea: no hit, no kill.
			Assert.True(res.NoHits && !res.ShipKilled && !res.NoMoreShips);
			res = field.Shot(new Point(0, 0));
			Assert.False(res.NoHits || res.ShipKilled);
			res = field.Shot(new Point(1, 0));
			Assert.True(res.ShipKilled && two.Health.Dead && !res.NoMoreShips);
			// A cell already shot fires nothing again.
			Assert.Empty(field.Shot(new Point(1, 0)).FiredCells);
			// Sinking the Ship1 leaves no ship, which the result reports.
			Assert.True(field.Shot(new Point(5, 5)).NoMoreShips);
		}

		[Fact]
		public void ADropOverTheDeckLimitReturnsTheShipToTheDock()
		{
			Placement();
			// With the limit at 1, the two-deck ship cannot be placed.
			MissionFactory.Current.Limit = 1;
			var target = At(Fields[0].PointToVector(new Point(5, 5)) + new Vector3(0.375f, 0));
			// The Ship2 dragged from the dock onto (5,5) leaves row 5 empty and goes back to its
			// dock spot at (1.66, -0.02).
			var shown = Run("press 2.035 -0.02", "drag " + target, "release " + target, "wait 0.5", "show");
			Assert.Equal("..........", Row(shown, 0, 5));
			Assert.Contains("ship Ship2(Clone) length 2 horizontal at (1.66, -0.02)", shown);
			// A one-deck ship dropped on the field still lands, at (0,0).
			Assert.Equal("S.........", Row(Run("press 3.91 -0.02", "drag -6.75 1.48", "release -6.75 1.48", "show"), 0, 0));
		}

		[Fact]
		public void PointParseReadsXYAndRejectsOtherFormsAndEqualPointsHashAlike()
		{
			// Parse reads '(X,Y)' with signed integers; a parsed point equals and hashes like one
			// built directly.
			Assert.Equal(new Point(3, -4), Point.Parse("(3,-4)"));
			Assert.Single(new[] { Point.Parse("(3,-4)"), new Point(3, -4) }.Distinct());
			// Missing brackets or a missing comma give one message, a non-integer coordinate
			// another.
			Assert.Equal("Argument must be like (X,Y)", Assert.Throws<FormatException>(() => Point.Parse("3,4")).Message);
			Assert.Equal("Argument must be like (X,Y)", Assert.Throws<FormatException>(() => Point.Parse("(3 4)")).Message);
			Assert.Equal("X and Y must be integers", Assert.Throws<FormatException>(() => Point.Parse("(a,4)")).Message);
		}
	}
}
