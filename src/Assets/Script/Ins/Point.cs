/*
 * Integer grid coordinate with value equality, component-wise add and subtract, rounding from
 * Vector2 and implicit widening to Vector2; the navigation code treats Zero, (0,0), as "no point".
 */
using UnityEngine;
using System;

[Serializable]
public struct Point
{
    public int x;
    public int y;

    public static readonly Point Zero = new Point(0, 0);

    public Point(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector2(Point p)
    {
        return new Vector2(p.x, p.y);
    }

    public static bool operator ==(Point left, Point right)
    {
        return left.x == right.x && left.y == right.y;
    }

    public static bool operator !=(Point left, Point right)
    {
        return !(left == right);
    }

    public static Point operator +(Point left, Point right)
    {
        return Point.Add(left, right);
    }

    public static Point operator -(Point left, Point right)
    {
        return Point.Subtract(left, right);
    }

    public static Point Add(Point left, Point right)
    {
        return new Point(left.x + right.x, left.y + right.y);
    }

    public static Point Subtract(Point left, Point right)
    {
        return new Point(left.x - right.x, left.y - right.y);
    }

    /// <summary>
    /// Math.Round rounds halves to even, so (2.5, 3.5) becomes (2, 4).
    /// </summary>
    public static Point Round(Vector2 value)
    {
        return new Point(
            (int)Math.Round(value.x),
            (int)Math.Round(value.y));
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Point))
        {
            return false;
        }

        Point tmp = (Point)obj;
        return tmp.x == x && tmp.y == y;
    }

    /// <summary>
    /// XOR means (1,2) and (2,1) share a hash and every (n,n) hashes to 0; equality stays exact,
    /// only hash spread changes.
    /// </summary>
    public override int GetHashCode()
    {
        return x ^ y;
    }

    public override string ToString()
    {
        // For example, (3,4) prints as "(3 ,4)".
        return "(" + x + " ," + y + ")";
    }
}
