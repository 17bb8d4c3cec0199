/*
 * Fires along two columns of the enemy field, starting from a four-cell horizontal strip. The
 * computer picks the strip among the places SearchPointsForPlacing finds: at random on easy, and
 * by the most shootable cells under it on normal and hard. The player drags the strip, and one
 * child sprite per covered cell shows or hides. Either way, GenerateShot turns the strip into two
 * vertical shot lines that are passed to OnUsed. If the computer finds no place, the ability is
 * disabled instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SubmarineAbility : ActiveAbility
{
    public List<SpriteRenderer> Children;

    /// <summary>
    /// Length of the strip in cells; placement, end points and ShotableArea all use it.
    /// </summary>
    private Int32 submarineWidth = 4;

    protected override void EasyCast()
    {
        List<Point> availablePoints = SearchPointsForPlacing();
        if (availablePoints.Count != 0)
        {
            Point matchAreaPoint = availablePoints.Random();

            Point endPoint = matchAreaPoint.Add(submarineWidth - 1, 0);
            Point[] matchArea = Point.PointsBetween(matchAreaPoint, endPoint).ToArray();

            OnUsed(new AbilityUsedEventArgs(
                _config.EnemyField,
                // функция - критерий попадания
                c => c.HasMine || c.HasShip,
                // координаты выстрелов
                GenerateShot(matchArea)));
            return;
        }

        OnDisabled();
    }

    /// <summary>
    /// Выдает список всех точек, с которых может поместиться субмарина
    /// </summary>
    List<Point> SearchPointsForPlacing()
    {
        // Start columns run from 0 to Width-submarineWidth, so on a 10-wide field j takes 0..6.
        int canPlaceInRowCount = _config.EnemyField.Width - submarineWidth + 1;
        int fieldHeight = _config.EnemyField.Height;

        Cell[,] cells = _config.EnemyField.Grid;
        List<Point> matchAreas = new List<Point>();

        for (int i = 0; i < fieldHeight; i++)
        {
            for (int j = 0; j < canPlaceInRowCount; j++)
            {
                int canPlaceSubmarineCount = 0;

                for (int k = 0; k < submarineWidth; k++)
                {
                    // The grid is indexed [row, column], so i is the Y and j+k the X of the
                    // checked cell.
                    var cell = cells[i, j + k];

                    // A start is kept only if all four cells in a row have SupportsShot false and
                    // HasShip false. The first cell that fails stops the count short of
                    // submarineWidth.
                    if (cell.SupportsShot || cell.HasShip)
                    {
                        break;
                    }

                    canPlaceSubmarineCount++;
                }

                if (canPlaceSubmarineCount == submarineWidth)
                {
                    matchAreas.Add(new Point(j, i));
                }
            }
        }
        return matchAreas;
    }


    protected override void NormalCast()
    {
        List<Point> availablePoints = SearchPointsForPlacing();
        if (availablePoints.Count != 0)
        {
            // Each candidate is scored by how many shootable cells lie in the four full-height
            // columns it spans.
            var pointsWithArea = availablePoints.Select(m => new
            {
                MatchPosition = m,
                Area = this.ShotableArea(m).Where(p => _config.EnemyField.PointToCell(p).SupportsShot)
            });


            // OrderByDescending is stable, so among equal scores the earliest candidate wins, row
            // by row from the bottom and then left to right.
            var best = pointsWithArea.OrderByDescending(candidate => candidate.Area.Count()).First();

            Point matchAreaPoint = best.MatchPosition;

            Point endPoint = matchAreaPoint.Add(submarineWidth - 1, 0);
            Point[] matchArea = Point.PointsBetween(matchAreaPoint, endPoint).ToArray();

            OnUsed(new AbilityUsedEventArgs(
                _config.EnemyField,
                // функция - критерий попадания
                c => c.HasMine || c.HasShip,
                // координаты выстрелов
                GenerateShot(matchArea)));
            return;
        }

        OnDisabled();
    }

    IEnumerable<Point> ShotableArea(Point submarineBotLeft)
    {
        // Example: a strip starting at X=2 covers columns 2 to 5, from row 0 to Height-1.
        Point botLeft = new Point(submarineBotLeft.X, 0);
        Point topRight = new Point(submarineBotLeft.X + submarineWidth - 1, _config.EnemyField.Height - 1);

        return Point.PointsBetween(botLeft, topRight);
    }

    protected override void HardCast()
    {
        NormalCast();
    }

    public override void Enable()
    {
        var botLeft = new Point(2, 0);
        this.PositionV(_config.EnemyField.PointToVector(botLeft));

        // Runs the drag logic once at the start position so the child sprites match the cells
        // before any drag.
        OnMouseDrag();
    }

    public override void Disable()
    {
        OnDisabled();
    }

    private void OnMouseDrag()
    {
        int width = _config.EnemyField.Width - 2;
        int height = _config.EnemyField.Height - 1;
        FollowMouse(new Point(2, 0), new Point(width, height), true);

        var enemy = _config.EnemyField;
        var matchArea = Area.ToArray();

        for (int i = 0; i < Children.Count; i++)
        {
            // Child i shows cell i of Area, so Area must yield at least Children.Count points.
            var cell = enemy.PointToCell(matchArea[i]);
            Children[i].gameObject.SetActive(cell.SupportsShot || cell.HasShip);
        }
    }

    private void OnMouseUp()
    {
        // Fires only when no child sprite is rendered; any rendered child sends the ability to
        // Disable.
        bool validPlace = Children.All(c => !c.isVisible);

        if (validPlace)
        {
            OnUsed(new AbilityUsedEventArgs(
                _config.EnemyField,
                // функция - критерий попадания
                c => c.HasMine || c.HasShip,
                // координаты выстрелов
                this.GenerateShot(Area.ToArray())));
        }
        else
        {
            Disable();
        }
    }

    private List<Point>[] GenerateShot(Point[] area)
    {
        var firstRow = new List<Point>();
        var secondRow = new List<Point>();
        // Each of the two start cells is drawn on its own, so both lines can come from the same
        // cell or from different columns.
        int randIndex = UnityEngine.Random.Range(0, area.Length);
        var start = area[randIndex];
        // The first line runs down from just below the start cell to row 0. For start (3,4), that
        // gives (3,3), (3,2), (3,1), (3,0).
        for (int i = start.Y - 1; i >= 0; i--)
        {
            firstRow.Add(new Point(start.X, i));
        }

        randIndex = UnityEngine.Random.Range(0, area.Length);
        start = area[randIndex];
        // The second line runs up from just above its start cell to row 9. For start (3,4), that
        // gives (3,5) through (3,9). The start cells themselves are never shot.
        for (int i = start.Y + 1; i < 10; i++)
        {
            secondRow.Add(new Point(start.X, i));
        }

        return new List<List<Point>>()
        {
            firstRow, secondRow
        }.ToArray();
    }
}
