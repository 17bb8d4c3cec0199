/*
 * Builds the mission's ships from the ship templates: Count copies of each entry, a Direction
 * making the ship Fixed that way and an Ability from the level's factory. The player's ships wait
 * in the dock, one slot per entry with its copies stacked, laid out in rows from slot (0,0) at the
 * dock's position; the bot's ships are built hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Dock : MonoBehaviour, IDock
{
    private const float CellSize = 0.75f;
    private const int RowLength = 10;

    public Ship[] ShipPrefabs;

    private List<Ship> _ships = new List<Ship>();
    private Dictionary<Ship, ShipParams> _params = new Dictionary<Ship, ShipParams>();

    public IEnumerable<Ship> Ships
    {
        get { return _ships; }
    }

    public Ship CreateShip(String name = null, Ship.Orientation direction = Ship.Orientation.Horizontal)
    {
        var prefab = ShipPrefabs.FirstOrDefault(p => name == null || p.name == name);
        if (prefab == null)
            return null;

        var ship = Instantiate(prefab);
        ship.Name = prefab.name;
        ship.Direction = direction;
        return ship;
    }

    public void InitShipsForPlayer()
    {
        _ships = new List<Ship>();
        var slot = new Point(0, 0);
        int rowHeight = 0;

        foreach (var prm in MissionFactory.Current.PlayerShips)
        {
            var copies = Enumerable.Range(0, prm.Count).Select(i => Build(prm)).ToList();
            if (copies.Count == 0)
                continue;

            bool horizontal = copies[0].Direction == Ship.Orientation.Horizontal;
            int width = horizontal ? copies[0].BodyLength : 1;
            int height = horizontal ? 1 : copies[0].BodyLength;
            if (slot.X > 0 && slot.X + width > RowLength)
            {
                slot = new Point(0, slot.Y + rowHeight + 1);
                rowHeight = 0;
            }

            // A vertical body goes up from its head, so its head sits on the slot's lowest row.
            var head = slot.Add(0, height - 1);
            foreach (var ship in copies)
            {
                ship.SpawnCoords = head;
                ship.PositionV(PointToVector(head));
            }
            _ships.AddRange(copies);

            slot = slot.Add(width + 1, 0);
            rowHeight = Mathf.Max(rowHeight, height);
        }
    }

    public IEnumerable<Ship> GetShipsForBot()
    {
        var ships = new List<Ship>();
        foreach (var prm in MissionFactory.Current.BotShips)
        {
            for (int i = 0; i < prm.Count; i++)
            {
                var ship = Build(prm);
                ship.Visible(false);
                ships.Add(ship);
            }
        }
        return ships;
    }

    /// <summary>
    /// A new ship from the same mission entry, waiting in the same dock slot; null for a ship the
    /// dock did not build.
    /// </summary>
    public Ship Duplicate(Ship ship)
    {
        ShipParams prm;
        if (!_params.TryGetValue(ship, out prm))
            return null;

        var copy = Build(prm);
        copy.SpawnCoords = ship.SpawnCoords;
        copy.PositionV(PointToVector(copy.SpawnCoords));
        return copy;
    }

    public void RotateToOrigin(Ship s)
    {
        s.Direction = Ship.Orientation.Horizontal;
    }

    public void ReturnBack(Ship s)
    {
        RotateToOrigin(s);
        TransitionHelper.SmoothMove(s, PointToVector(s.SpawnCoords), new TransitionConfig(TimeSpan.FromMilliseconds(200)));
    }

    public Vector3 PointToVector(Point p)
    {
        return transform.position + new Vector3(CellSize * p.X, -CellSize * p.Y);
    }

    private Ship Build(ShipParams prm)
    {
        bool isFixed = !string.IsNullOrEmpty(prm.Direction);
        var ship = CreateShip(prm.Name, isFixed ? prm.Direction.ToEnum<Ship.Orientation>() : Ship.Orientation.Horizontal);
        ship.Fixed = isFixed;
        if (!string.IsNullOrEmpty(prm.Ability))
            ship.AbilityHandler.Ability = Level.AbilityFactory.Create(prm.Ability);

        _params.Add(ship, prm);
        return ship;
    }
}
