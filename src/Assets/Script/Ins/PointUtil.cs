/*
 * Grid neighbour helpers: a fixed list of the eight directions, the cell offset for each direction
 * and the Euclidean distance between cells. In this grid y grows toward South, so North is y-1.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

internal static class PointUtil
{
    /// <summary>
    /// Built once in the static constructor, four straight directions followed by four diagonals.
    /// </summary>
    static List<PointDirections> allDirections;

    static PointUtil()
    {
        allDirections = new List<PointDirections>();

        allDirections.Add(PointDirections.East);
        allDirections.Add(PointDirections.West);
        allDirections.Add(PointDirections.South);
        allDirections.Add(PointDirections.North);

        allDirections.Add(PointDirections.SouthEast);
        allDirections.Add(PointDirections.SouthWest);
        allDirections.Add(PointDirections.NorthEast);
        allDirections.Add(PointDirections.NorthWest);
    }

    public static List<PointDirections> GetAllDirections()
    {
        // The same list instance is handed to every caller, so a change made through it affects
        // all later callers.
        return allDirections;
    }

    /// <summary>
    /// Example: East from (2,3) gives (3,3), and NorthWest from (2,3) gives (1,2); a value with no
    /// case returns the current point unchanged.
    /// </summary>
    public static Point GetAdjacentPoint(Point current, PointDirections direction)
    {
        switch (direction)
        {
            case PointDirections.North:
                return new Point(current.x, current.y - 1);
            case PointDirections.South:
                return new Point(current.x, current.y + 1);
            case PointDirections.East:
                return new Point(current.x + 1, current.y);
            case PointDirections.West:
                return new Point(current.x - 1, current.y);
            case PointDirections.NorthEast:
                return new Point(current.x + 1, current.y - 1);
            case PointDirections.NorthWest:
                return new Point(current.x - 1, current.y - 1);
            case PointDirections.SouthEast:
                return new Point(current.x + 1, current.y + 1);
            case PointDirections.SouthWest:
                return new Point(current.x - 1, current.y + 1);
            default:
                return current;
        }
    }

    public static float Distance(Point a, Point b)
    {
        // Example: (0,0) to (3,4) is 5, and one diagonal step is about 1.414.
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }
}
