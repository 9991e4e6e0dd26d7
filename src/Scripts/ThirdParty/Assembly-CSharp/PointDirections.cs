/*
 * Eight compass directions numbered clockwise from North at 1 to NorthWest at 8; the enum is
 * internal to its assembly.
 */
using UnityEngine;

internal enum PointDirections
{
    North = 1,
    NorthEast = 2,
    East = 3,
    SouthEast = 4,
    South = 5,
    SouthWest = 6,
    West = 7,
    NorthWest = 8
}
