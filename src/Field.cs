/*
 * One player's sea: a grid of cells built from a FieldConfig, indexed [y, x], with cell (0,0) at the
 * field's position and grid Y growing downward on screen. A config value of 0 leaves the cell
 * outside the map. Ships are set on it only where every body cell is in the map and clear of the
 * other ships' buffer areas. Shots wound ships, set off mines or miss, and leave their mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class Field : MonoBehaviour
{
    private const float CellSize = 0.75f;

    public Cell CellPrefab;

    private List<Ship> _ships = new List<Ship>();

    public event Action<Field, FieldAimEventArgs> MouseUp;

    public Cell[,] Grid { get; set; }

    public int Width
    {
        get { return Grid.GetLength(1); }
    }

    public int Height
    {
        get { return Grid.GetLength(0); }
    }

    public IEnumerable<Ship> Ships
    {
        get { return _ships; }
    }

    public bool IsEverybodyDead
    {
        get { return _ships.All(s => s.Health.Dead); }
    }

    public static Field Create(FieldConfig config)
    {
        var field = Instantiate(Level.FieldPrefab);
        field.Grid = GetGrid(field, config);

        for (int y = 0; y < config.Height; y++)
            for (int x = 0; x < config.Width; x++)
                field.Grid[y, x].Tile = Level.TilesData.GetById(config.Tiles[y, x]);

        return field;
    }

    public static Cell[,] GetGrid(Field field, FieldConfig config)
    {
        var grid = new Cell[config.Height, config.Width];

        for (int y = 0; y < config.Height; y++)
        {
            for (int x = 0; x < config.Width; x++)
            {
                var cell = Instantiate(field.CellPrefab);
                cell.transform.SetParent(field.transform, false);
                cell.transform.localPosition = new Vector3(CellSize * x, -CellSize * y);
                cell.Field = field;
                cell.PositionP = new Point(x, y);
                cell.InMap = config.Grid[y, x] != 0;
                cell.SupportsShot = cell.InMap;
                grid[y, x] = cell;
            }
        }

        return grid;
    }

    public bool BeyondMap(Point p)
    {
        var cell = PointToCell(p);
        return cell == null || !cell.InMap;
    }

    public Cell PointToCell(Point p)
    {
        if (p.X < 0 || p.Y < 0 || p.X >= Width || p.Y >= Height)
            return null;

        return Grid[p.Y, p.X];
    }

    public Vector3 PointToVector(Point p)
    {
        return transform.position + new Vector3(CellSize * p.X, -CellSize * p.Y);
    }

    public Point VectorToPoint(Vector3 v)
    {
        var origin = transform.position;
        return new Point(Mathf.RoundToInt((v.x - origin.x) / CellSize), Mathf.RoundToInt((origin.y - v.y) / CellSize));
    }

    public void ShowShips()
    {
        foreach (var ship in _ships)
            ship.Visible(true);
    }

    public void Lock(bool locked)
    {
        foreach (var ship in _ships)
            ship.GetComponent<BoxCollider2D>().enabled = !locked;
    }

    /// <summary>
    /// The head cell is the one under the ship's position; on success the ship stops any slide
    /// and snaps to its centre.
    /// </summary>
    public bool TrySet(Ship ship)
    {
        var head = VectorToPoint(ship.PositionV());
        if (!CanSet(ship, head))
            return false;

        ship.StopAllCoroutines();
        ship.PositionV(PointToVector(head));
        ship.IsOnField = true;
        for (int n = 0; n < ship.BodyLength; n++)
            PointToCell(ship.NthBodyPoint(n)).Ship = ship;
        _ships.Add(ship);

        return true;
    }

    /// <summary>
    /// Puts each ship, longest first, on a random legal place. A ship that is not Fixed gets a
    /// random direction, and the other one if the first leaves no place; a ship with no place at
    /// all stays off the field.
    /// </summary>
    public void SpawnShips(IEnumerable<Ship> ships)
    {
        foreach (var ship in ships.OrderByDescending(s => s.BodyLength).ToList())
        {
            if (!ship.Fixed)
                ship.Direction = (Ship.Orientation)Random.Range(0, 2);

            var places = FreePlaces(ship);
            if (places.Count == 0 && !ship.Fixed)
            {
                ship.ToggleOrientation();
                places = FreePlaces(ship);
            }

            if (places.Count > 0)
            {
                ship.PositionV(PointToVector(places.Random()));
                TrySet(ship);
            }
        }
    }

    public void Remove(Ship ship)
    {
        foreach (var cell in Grid)
        {
            if (cell.Ship == ship)
                cell.Ship = null;
        }

        _ships.Remove(ship);
        ship.IsOnField = false;
    }

    public void Reset()
    {
        foreach (var ship in _ships.ToList())
            Remove(ship);
    }

    public FieldShotResults Shot(Point p)
    {
        return Shot(cell => false, new[] { p });
    }

    /// <summary>
    /// Fires each line in order, skipping cells that no longer support a shot; a line ends at the
    /// first fired cell where stop holds.
    /// </summary>
    public FieldShotResults Shot(Func<Cell, bool> stop, params IEnumerable<Point>[] lines)
    {
        var fired = new List<Cell>();

        foreach (var line in lines)
        {
            foreach (var p in line)
            {
                var cell = PointToCell(p);
                if (cell == null || !cell.SupportsShot)
                    continue;

                Fire(cell);
                fired.Add(cell);

                if (stop(cell))
                    break;
            }
        }

        return new FieldShotResults(this, fired);
    }

    public void MakeShotFromRandomCannon(Vector3 target)
    {
        var shooters = _ships.Where(s => s.Health.Alive && s.GetComponent<CannonHandler>() != null).ToList();
        if (shooters.Count > 0)
            shooters.Random().GetComponent<CannonHandler>().ShotTo(target);
    }

    internal void OnCellMouseUp(Cell cell)
    {
        if (MouseUp != null)
            MouseUp(this, new FieldAimEventArgs(cell, cell.PositionP, PointToVector(cell.PositionP)));
    }

    private void Fire(Cell cell)
    {
        cell.SupportsShot = false;
        var v = PointToVector(cell.PositionP);

        if (cell.HasShip)
        {
            Level.Marker.SetMark(MarkType.Wound, v, true);
            cell.Ship.Wound();
        }
        else if (cell.HasMine)
            Level.Marker.SetMark(MarkType.Mine, v, true);
        else
            Level.Marker.SetMark(MarkType.Miss, v, true);
    }

    private List<Point> FreePlaces(Ship ship)
    {
        var places = new List<Point>();

        for (int y = 0; y < Height; y++)
        {
            for (int x = 0; x < Width; x++)
            {
                var p = new Point(x, y);
                if (CanSet(ship, p))
                    places.Add(p);
            }
        }

        return places;
    }

    private bool CanSet(Ship ship, Point head)
    {
        ship.PositionP = head;
        var others = _ships.Where(s => s != ship).ToList();

        for (int n = 0; n < ship.BodyLength; n++)
        {
            var p = ship.NthBodyPoint(n);
            if (BeyondMap(p) || others.Any(s => s.BufferArea.Contains(p)))
                return false;
        }

        return true;
    }
}
