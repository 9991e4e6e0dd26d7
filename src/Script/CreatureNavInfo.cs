/*
 * Holds a creature's grid navigation state and draws it in the editor. currentPoint, the next
 * points, destPoint and path are public fields that movement code writes. IsDestChange and
 * GetCurrentNextPoint read the path, and Clear resets it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatureNavInfo : MonoBehaviour
{
    public int recursionCount;
    /// <summary>
    /// 当前所在点
    /// </summary>
    public Point currentPoint = Point.Zero;
    /// <summary>
    /// 实际下一个能够走的点
    /// </summary>
    public Point realNextPoint = Point.Zero;
    /// <summary>
    /// 本来想走到的下一个点(因为碰撞)
    /// </summary>
    public Point wantNextPoint = Point.Zero;
    /// <summary>
    /// 目标点
    /// </summary>
    public Point destPoint = Point.Zero;
    /// <summary>
    /// 路径点
    /// </summary>
    public List<Point> path = new List<Point>();
    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 3;

    void OnDrawGizmosSelected()
    {
        Singleton<MapManager>.Ins.DrawCellBorder();
        for (int i = 0; i < path.Count; i++)
        {
            Singleton<MapManager>.Ins.DrawCell(path[i],  Color.green);
        }
        Singleton<MapManager>.Ins.DrawCell(currentPoint,  Color.yellow);
        // Blue and red are drawn only when the step actually taken differs from the one wanted.
        if (realNextPoint != wantNextPoint)
        {
            Singleton<MapManager>.Ins.DrawCell(realNextPoint, Color.blue);
            Singleton<MapManager>.Ins.DrawCell(wantNextPoint,  Color.red);
        }
        Singleton<MapManager>.Ins.DrawCell(destPoint,  Color.yellow);
    }

    /// <summary>
    /// 检测目标坐标是否有更改
    /// </summary>
    /// <returns></returns>
    public bool IsDestChange()
	{
		// Returns true when the path is empty or its last point is not destPoint.
		if(path.Count > 0 && path[path.Count-1]==destPoint)
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// 获取路径点
    /// </summary>
    /// <returns></returns>
    public Point GetCurrentNextPoint()
    {
        // Returns the point after the first occurrence of currentPoint in the path. If
        // currentPoint is absent or is the last point, the result is Point.Zero.
        for (int i = 0; i < path.Count; i++)
        {
			if (path[i] == currentPoint && i + 1 < path.Count)
			{
				return path[i + 1];
			}
        }
        return Point.Zero;
    }

    public void Clear()
    {
        // currentPoint and destPoint are kept.
        wantNextPoint = Point.Zero;
        realNextPoint = Point.Zero;
        path.Clear();
    }

}
