/*
 * Integer grid coordinate with value equality, arithmetic operators, inclusive rectangle queries
 * and parsing of the "(X,Y)" text that ToString writes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Point
{
    public int X;
    public int Y;

    public Point(int x, int y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// Yields every cell of the inclusive rectangle row by row, in any corner order; (0,0) and
    /// (1,1) give (0,0), (1,0), (0,1), (1,1).
    /// </summary>
    public static IEnumerable<Point> PointsBetween(Point p1, Point p2)
    {
        int startX = Mathf.Min(p1.X, p2.X);
        int endX = Mathf.Max(p1.X, p2.X);
        int startY = Mathf.Min(p1.Y, p2.Y);
        int endY = Mathf.Max(p1.Y, p2.Y);

        for (int i = startY; i <= endY; i++)
            for (int j = startX; j <= endX; j++)
                yield return new Point(j, i);
    }

    public override int GetHashCode()
    {
        // Equal points give equal hashes, matching Equals, so points work as dictionary and set
        // keys.
        return X * 31 + Y;
    }

    public static Point RandomInArea(Point p1, Point p2)
    {
        int xmin = Mathf.Min(p1.X, p2.X);
        int xmax = Mathf.Max(p1.X, p2.X);
        int ymin = Mathf.Min(p1.Y, p2.Y);
        int ymax = Mathf.Max(p1.Y, p2.Y);

        // Integer Random.Range excludes its maximum, so the +1 makes both edges reachable.
        int rX = Random.Range(xmin, xmax + 1);
        int rY = Random.Range(ymin, ymax + 1);

        return new Point(rX, rY);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        var other = obj as Point;

        if (other == null)
            return false;

        return other.X == X && other.Y == Y;
    }

    public override string ToString()
    {
        return string.Format("({0},{1})", X, Y);
    }

    public static Point operator -(Point p1, Point p2)
    {
        return new Point(p1.X - p2.X, p1.Y - p2.Y);
    }

    public static Point operator +(Point p1, Point p2)
    {
        return new Point(p1.X + p2.X, p1.Y + p2.Y);
    }

    public static Point operator *(Point p, int n)
    {
        return new Point(p.X * n, p.Y * n);
    }

    /// <summary>
    /// Swaps X and Y, so !(2,5) is (5,2).
    /// </summary>
    public static Point operator !(Point p)
    {
        return new Point(p.Y, p.X);
    }

    /// <summary>
    /// True when the point lies inside the inclusive rectangle spanned by p1 and p2, in any corner
    /// order.
    /// </summary>
    public bool Between(Point p1, Point p2)
    {
        return BetweenX(p1, p2) && BetweenY(p1, p2);
    }

    public bool BetweenY(Point p1, Point p2)
    {
        int startY = Mathf.Min(p1.Y, p2.Y);
        int endY = Mathf.Max(p1.Y, p2.Y);

        return Y >= startY && Y <= endY;
    }

    public bool BetweenX(Point p1, Point p2)
    {
        int startX = Mathf.Min(p1.X, p2.X);
        int endX = Mathf.Max(p1.X, p2.X);

        return X >= startX && X <= endX;
    }

    public Point Add(int x, int y)
    {
        return new Point(X + x, Y + y);
    }

    public static Point Parse(string val)
    {
        bool isntStart = val.IndexOf('(') == -1;
        bool isntEnd = val.IndexOf(')') == -1;
        bool noMiddle = val.IndexOf(',') == -1;

        // The three characters may appear anywhere; the code checks only that they are present.
        if (isntStart || isntEnd || noMiddle)
            throw new System.FormatException("Argument must be like (X,Y)");

        // Trim strips parentheses only at the ends, so "(3,4)" becomes "3,4".
        val = val.Trim('(', ')');

        try
        {
            // Parts beyond the second are ignored, so "(1,2,3)" gives (1,2); a non-number or a
            // single part ends in the FormatException below.
            var temp = val.Split(',').Select(int.Parse).ToArray();
            return new Point(temp[0], temp[1]);
        }
        catch (System.Exception)
        {
            throw new System.FormatException("X and Y must be integers");
        }
    }
}
