/*
 * Tracks the bot's shots over the enemy field. Available points start as every in-map cell, and
 * Add removes each fired point and groups hits by ship. A sunk ship's buffer points are held aside
 * until RemoveExtraShots strikes them from the available list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// HitAssistant class is helper for bot.
/// He containes positions of all available shots, keeps information about
/// positions were hit but not killed, and about killed ships.
/// </summary>
public class HitAssistant
{
    private Dictionary<Ship, List<Point>> _hits;
    private Field _enemyfield;
    private List<Point> _extraShots;
    private List<Point> _availableShots;

    public HitAssistant(Field enemyField)
    {
        _hits = new Dictionary<Ship, List<Point>>();
        _enemyfield = enemyField;
        _extraShots = new List<Point>();
        _availableShots = new List<Point>();
        GenerateShots();
    }

    public Point GetRandom()
    {
        // Range with integers excludes its upper bound, so any index it returns is valid while
        // points remain.
        int randIndex = UnityEngine.Random.Range(0, _availableShots.Count);
        return _availableShots[randIndex];
    }

    private void GenerateShots()
    {
        int h = _enemyfield.Height;
        int w = _enemyfield.Width;
        for (int y = 0; y < h; y++)
        {
            for (int x = 0; x < w; x++)
            {
                Point p = new Point(x, y);
                if (!_enemyfield.BeyondMap(p))
                    _availableShots.Add(p);
            }
        }
    }
    public void Add(Point p)
    {
        Ship sh = _enemyfield.PointToCell(p).Ship;
        _availableShots.Remove(p);
        if (sh == null)
            return; //means no hit

        if (_hits.ContainsKey(sh))
            _hits[sh].Add(p);
        else
            _hits.Add(sh, new List<Point> { p });

        if (sh.Health.Dead)
        {
            _hits.Remove(sh);
            // Buffer cells are only staged here; they stay shootable unless RemoveExtraShots is
            // called.
            _extraShots.AddRange(sh.BufferArea);
        }
    }

    public void RemoveExtraShots()
    {
        _extraShots.ForEach(shot =>
        {
            _availableShots.Remove(shot);
        });
        _extraShots.Clear();
    }

    public bool AlreadyShooted(Point p)
    {
        // Points off the map were never available, so they also count as already shot.
        return !_availableShots.Contains(p);
    }

    public List<Point> Current
    {
        get
        {
            // Returns the hits of whichever wounded ship the dictionary yields first. First throws
            // when no ship is tracked, which Count checks before calling it.
            return _hits.First().Value;
        }
    }

    public int Count
    {
        get
        {
            return _hits.Count != 0 ? Current.Count : 0;
        }
    }
}
