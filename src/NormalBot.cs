/*
 * Medium bot that hunts a wounded ship. With no tracked hits it fires at random, after one hit it
 * tries a neighbour, and after two or more it fires along the ship's line. Abilities are only
 * considered while nothing is wounded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NormalBot : Bot
{
    public NormalBot(Field self, Field enemy) : base(self, enemy) { }

    public override bool WantToUseAbility()
    {
        // Range(0, 100) gives 0 to 99 and only 71 to 99 pass, so about 29 percent of eligible
        // turns use an ability.
        return _hitman.Count == 0 && UnityEngine.Random.Range(0, 100) > 70;
    }

    public override void SearchNextShip()
    {
    }

    protected override FieldShotResults NormalShot()
    {
        Func<Point>[] figures = {
            RandomShot,
            NearShot,
            LinearShot,
        };
        // A count of 0 picks RandomShot and 1 picks NearShot; any larger count is capped to
        // LinearShot.
        Func<Point> figure = figures[Mathf.Min(_hitman.Count, 2)];
        Point shot = figure();
        return EnemyField.Shot(shot);
    }

    private Point LinearShot()
    {
        List<Point> currentHits = _hitman.Current;
        Ship ship = EnemyField.PointToCell(currentHits.First()).Ship;
        var funcs = new Dictionary<Ship.Orientation, Func<List<Point>, List<Point>>>
        {
            {Ship.Orientation.Vertical,delegate(List<Point> bounds)
                {
                    List<Point> points = new List<Point>();
                    points.Add(bounds.Last().Add(0, -1));
                    points.Add(bounds.First().Add(0, 1));
                    return points;
                }
            },
            {Ship.Orientation.Horizontal,delegate(List<Point> bounds)
                {
                    List<Point> points = new List<Point>();
                    points.Add(bounds.First().Add(-1, 0));
                    points.Add(bounds.Last().Add(1, 0));
                    return points;
                }
            }
        };
        // Reads the target ship's actual Direction and Bounds, then steps one past each end: a
        // horizontal ship from (3,5) to (6,5) gives ends (2,5) and (7,5).
        List<Point> availableShots = funcs[ship.Direction](ship.Bounds);
        List<Point> allpoints = Point.PointsBetween(availableShots.First(), availableShots.Last())
                                    .Where(CanShot).ToList();

        int randIndex = UnityEngine.Random.Range(0, allpoints.Count);
        return allpoints[randIndex];
    }

    private bool CanShot(Point p)
    {
        return !(EnemyField.BeyondMap(p) ||
                _hitman.AlreadyShooted(p));
    }

    private Point NearShot()
    {
        List<Point> currentHits = _hitman.Current;
        Point lastHit = currentHits.First();
        List<Point> adjacent = new List<Point>
        {
                        lastHit.Add(1,0),
                        lastHit.Add(0,1),
                        lastHit.Add(-1,0),
                        lastHit.Add(0,-1)
                    };

        // Neighbours of the first recorded hit are tried in random order, dropping any that are
        // off the map or already shot; if all four are dropped, it throws.
        while (adjacent.Count > 0)
        {
            var index = UnityEngine.Random.Range(0, adjacent.Count);
            Point p = adjacent[index];
            if (!CanShot(p))
            {
                adjacent.Remove(p);
                continue;
            }

            return p;
        }

        throw new InvalidProgramException();
    }
}
