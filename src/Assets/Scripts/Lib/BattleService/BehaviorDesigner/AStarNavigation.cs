/*
 * Grid pathfinding over the current map's cell array, with creatures' current cells treated as
 * extra obstacles. AddDynamicObstacle takes a snapshot of those cells, and IsEmpty joins the map
 * check with that snapshot for every search below. FindAStarPath runs a one-way A* from the start,
 * while the two FindInteractiveAStarPath overloads take turns growing a forward and a backward
 * search and join them in BuildPath where they meet. FindEmptyPoint scans square rings outward for
 * a free cell, and FindSimpleNextPoint takes one greedy step. The open and closed lists are shared
 * fields reused by every search, and Point.Zero means "not found" because IsAvailable never
 * accepts it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AStarNavigation : Singleton<AStarNavigation>
{
	#region _Private_Fields

	private int recursionCount; // 递归次数
	private const int MAX_RECURSION_COUNT = 120; // 寻路单次所能执行的最大递归次数
	/// <summary>
	/// Changes only when AddDynamicObstacle runs and is scanned linearly by IsObstacle, so it keeps
	/// the old positions until that method is called again.
	/// </summary>
	private readonly List<Point> obstacleList = new List<Point>(); // 障碍物（单位）列表

	/// <summary>
	/// These four lists are singleton state shared by every search and cleared when a search
	/// starts, so one search must finish before another begins.
	/// </summary>
	private List<AStarNode> forwardOpenedList = new List<AStarNode>(); // 正向开启列表
	private List<AStarNode> forwardClosedList = new List<AStarNode>(); // 正向关闭列表
	private List<AStarNode> backwardOpenedList = new List<AStarNode>(); // 反向开启列表
	private List<AStarNode> backwardClosedList = new List<AStarNode>(); // 反向关闭列表
	#endregion

	#region _Public_Methods
	public void Init() {
	}

    public void AddDynamicObstacle()        //动态障碍，据地图障碍数据，可忽略
    {
        // Cleared first so that creatures which moved away no longer block their old cells.
        obstacleList.Clear();
        //从Battlefield中得到所有动态障碍物
        List<Creature> tTempList = Battlefield.Ins.GetListCreature();
        foreach (Creature item in tTempList)
        {
            obstacleList.Add(item.navInfo.currentPoint);
        }
    }

	/// <summary>
	/// 以指定的起点为中心画正方形，按正方形的内部环（忽略首边）层层向外查找由可行走的点（可能为障碍），
	/// 若首次找到可行走的点则返回之；若查找到地图边界了还未找到可行走的点则返回空
	/// </summary>
	/// <param name="point"></param>
    /// <param name="distance"></param>
	/// <returns></returns>
	public bool HasEmptyPoint(Point point, int distance)
	{
        // Only rings 1..distance are scanned and the centre itself is never tested, so a free
        // centre whose surroundings are all blocked still gives false.
        Point result = FindEmptyPointRecursion(point, distance);
		if (result != Point.Zero)
		{
			return true;
		}
		return false;
	}

	public Point FindEmptyPoint(Point point, int maxDistance = 3)
	{
		// The centre is tested first, so a free point is returned unchanged; HasEmptyPoint skips
		// this step.
		if (IsEmpty(point))
		{
			return point;
		}
		return FindEmptyPointRecursion(point, maxDistance);
	}

    /// <summary>
    /// Scans the square ring at curDistance around point and moves one ring outward per recursion,
    /// returning the first empty cell or Point.Zero once curDistance passes maxDistance.
    /// </summary>
    private Point FindEmptyPointRecursion(Point point, int maxDistance, int curDistance = 1)
	{
		if (curDistance > maxDistance)
		{
			return Point.Zero;
		}

		// Each edge has size = 2*curDistance cells, and each loop starts at i = 1, skipping its
		// starting corner, which the previous edge already covered; every ring cell is therefore
		// tested once, 8*curDistance in all. For curDistance 1 around (5,5) the order is
		// (5,4),(6,4),(6,5),(6,6),(5,6),(4,6),(4,5),(4,4).
		int size = curDistance * 2;
		Point leftBottom = new Point(point.x - curDistance, point.y - curDistance);
		// 搜寻左下到右下范围内符合条件的点
		for (int i = 1; i <= size; i++)
		{
			Point temp = new Point(leftBottom.x + i, leftBottom.y);
			if (IsEmpty(temp))
			{
				return temp;
			}
		}

		Point rightBottom = new Point(point.x + curDistance, point.y - curDistance);
		// 搜寻右下到右上范围内符合条件的点
		for (int i = 1; i <= size; ++i)
		{
			Point temp = new Point(rightBottom.x, rightBottom.y + i);
			if (IsEmpty(temp))
			{
				return temp;
			}
		}

		Point rightTop = new Point(point.x + curDistance, point.y + curDistance);
		// 搜寻右上到左上范围内符合条件的点
		for (int i = 1; i <= size; i++)
		{
			Point temp = new Point(rightTop.x - i, rightTop.y);
			if (IsEmpty(temp))
			{
				return temp;
			}
		}

		Point leftTop = new Point(point.x - curDistance, point.y + curDistance);
		// 搜寻左上到左下范围内符合条件的点
		for (int i = 1; i <= size; i++)
		{
			Point temp = new Point(leftTop.x, leftTop.y - i);
			if (IsEmpty(temp))
			{
				return temp;
			}
		}

		// Nothing on this ring is free, so try the next ring out; the recursion is at most
		// maxDistance deep.
		return FindEmptyPointRecursion(point, maxDistance, ++curDistance);
	}

	/**
	 * <summary>
	 * 查找单向格子，寻找距离目的地最近的下一个相邻格子。
	 * 主要用于怪物警戒状态下走一格或被击退。
	 * </summary>
	 */
	public Point FindSimpleNextPoint(Point start, Point destination)
	{
		// The problem is only logged; the search still goes ahead.
		if (!IsAvailable(start) || !IsAvailable(destination))
		{
			LogUtil.LogError_sys("Start Point or Destination Point is unavailable!");
		}

		// Stays Point.Zero when no neighbour is empty.
		Point result = Point.Zero; // 下一步的位置
		float minCostH = float.MaxValue;

		IList<PointDirections> directions = PointUtil.GetAllDirections();
		foreach (PointDirections direction in directions)
		{
			Point adjacentPoint = PointUtil.GetAdjacentPoint(start, direction);
			if (!IsEmpty(adjacentPoint))
			{
				continue;
			}

			float costH = CalcCostH(adjacentPoint, destination);
			// Strict less-than keeps the first direction from GetAllDirections when two neighbours
			// tie.
			if (costH < minCostH)
			{
				minCostH = costH;
				result = adjacentPoint;
			}
		}
		return result;
	}

	/**
	 * <summary>
	 * 查找路径链表。
	 * 该方法是单向的，只会经过途中的节点。
	 * 因此若目的地被非空点围绕会找不到路径。
	 * </summary>
	 */
	public List<Point> FindAStarPath(Point start, Point destination)
	{
		if (!IsAvailable(start) || !IsAvailable(destination))
		{
			LogUtil.LogError_sys("Start Point or Destination Point is unavailable!");
		}

		// The start node goes into the open list without an IsEmpty check, so a search can begin
		// from a cell that holds an obstacle.
		AStarNode startNode = new AStarNode(start);
        forwardOpenedList.Clear();
        forwardClosedList.Clear();
		forwardOpenedList.Add(startNode);

		recursionCount = 0;
		while (forwardOpenedList.Count > 0)
		{
			recursionCount++;

			// Returns either the node just expanded or, as soon as one of its neighbours equals
			// destination, a new destination node whose parent is that node; the destination is
			// never tested by IsEmpty.
			AStarNode node = AStarCirculation(ref forwardOpenedList, ref forwardClosedList, destination);
			if (node.point == destination)
			{
				// find the path! build a path list!
				List<Point> pathList = new List<Point>();
				AStarNode temp = node;
				do
				{
					// Follows parents back to the start and inserts each at the front, so the list
					// runs from start to destination, both included.
					pathList.Insert(0, temp.point);
					temp = temp.parent;
				} while (temp != null);

				return pathList;
			}
		}

		// The open list ran out without reaching the destination.
		return null;
	}

    //对向寻路
	public List<Point> FindInteractiveAStarPath(Point start, Point destination)
	{
        forwardOpenedList.Clear();
        forwardClosedList.Clear();
        backwardOpenedList.Clear();
        backwardClosedList.Clear();

        AStarNode startNode = new AStarNode(start);
		forwardOpenedList.Add(startNode);
		AStarNode destNode = new AStarNode(destination);
		backwardOpenedList.Add(destNode);

		recursionCount = 0;
		// Stops with no path as soon as either front has nothing left to expand.
		while (forwardOpenedList.Count > 0 && backwardOpenedList.Count > 0)
		{
			recursionCount++;

			AStarNode node = AStarCirculation(ref forwardOpenedList, ref forwardClosedList, destination);

			// Only the node just expanded, or the destination node returned on adjacency, is
			// checked against the other side's lists; newly opened neighbours are not compared, so
			// the two fronts meet through an expanded cell.
			AStarNode possibleNode = GetNodeFromList(backwardClosedList, node.point);
			if (possibleNode != null)
			{
				// find the path! build a path list!
				return BuildPath(node, possibleNode);
			}

			possibleNode = GetNodeFromList(backwardOpenedList, node.point);
			if (possibleNode != null)
			{
				// find the path! build a path list!
				return BuildPath(node, possibleNode);
			}


			// The backward search targets start and runs only after the forward step found no
			// meeting.
			AStarNode backwardNode = AStarCirculation(ref backwardOpenedList, ref backwardClosedList, start);

			possibleNode = GetNodeFromList(forwardClosedList, backwardNode.point);
			if (possibleNode != null)
			{
				// find the path! build a path list!
				return BuildPath(possibleNode, backwardNode);
			}

			possibleNode = GetNodeFromList(forwardOpenedList, backwardNode.point);
			if (possibleNode != null)
			{
				// find the path! build a path list!
				return BuildPath(possibleNode, backwardNode);
			}
		}

		return null;
	}

    //传入creature数据（记录前后坐标信息）
    public List<Point> FindInteractiveAStarPath(Creature creature)
    {
        Point start = creature.navInfo.currentPoint;
        Point destination = creature.navInfo.destPoint;
        forwardOpenedList.Clear();
        forwardClosedList.Clear();
        backwardOpenedList.Clear();
        backwardClosedList.Clear();

        AStarNode startNode = new AStarNode(start);
        forwardOpenedList.Add(startNode);
        AStarNode destNode = new AStarNode(destination);
        backwardOpenedList.Add(destNode);

        recursionCount = 0;
        while (forwardOpenedList.Count > 0 && backwardOpenedList.Count > 0)
        {
            recursionCount++;
            // Written on every round so the caller can read how many rounds this search used.
            creature.navInfo.recursionCount = recursionCount;

            AStarNode node = AStarCirculation(ref forwardOpenedList, ref forwardClosedList, destination);

            AStarNode possibleNode = GetNodeFromList(backwardClosedList, node.point);
            if (possibleNode != null)
            {
                // find the path! build a path list!
                return BuildPath(node, possibleNode);
            }

            possibleNode = GetNodeFromList(backwardOpenedList, node.point);
            if (possibleNode != null)
            {
                // find the path! build a path list!
                return BuildPath(node, possibleNode);
            }


            AStarNode backwardNode = AStarCirculation(ref backwardOpenedList, ref backwardClosedList, start);

            possibleNode = GetNodeFromList(forwardClosedList, backwardNode.point);
            if (possibleNode != null)
            {
                // find the path! build a path list!
                return BuildPath(possibleNode, backwardNode);
            }

            possibleNode = GetNodeFromList(forwardOpenedList, backwardNode.point);
            if (possibleNode != null)
            {
                // find the path! build a path list!
                return BuildPath(possibleNode, backwardNode);
            }
        }

        return null;
    }
	#endregion

	#region _Private_Methods
	/// <summary>
	/// Joins the two chains at a shared point. With forward S-&gt;A-&gt;M and backward M whose
	/// parents are B then D, the backward loop builds [B, D] and the forward loop turns it into [S,
	/// A, M, B, D].
	/// </summary>
	private List<Point> BuildPath(AStarNode forwardNode, AStarNode backwardNode)
	{
		List<Point> pathList = new List<Point>();

		AStarNode bTemp = backwardNode;
		// backwardNode's own point is skipped because it equals forwardNode's point, which the
		// forward loop adds.
		while (bTemp.parent != null)
		{
			pathList.Add(bTemp.parent.point);
			bTemp = bTemp.parent;
		}

		AStarNode fTemp = forwardNode;
		do
		{
			pathList.Insert(0, fTemp.point);
			fTemp = fTemp.parent;
		} while (fTemp != null);

		return pathList;
	}

	/// <summary>
	/// One A* step: moves the open node with the lowest costF to the closed list and opens or
	/// improves its neighbours. openedList must not be empty, because GetMinCostFNodeFromList then
	/// returns null; every caller's loop condition ensures this.
	/// </summary>
	private AStarNode AStarCirculation(ref List<AStarNode> openedList, ref List<AStarNode> closedList, Point destination)
	{
		AStarNode nodeMinCostF = GetMinCostFNodeFromList(openedList);

		openedList.Remove(nodeMinCostF);
		closedList.Add(nodeMinCostF);
		IList<PointDirections> directions = PointUtil.GetAllDirections();
		foreach (PointDirections direction in directions)
		{
			Point adjacentPoint = PointUtil.GetAdjacentPoint(nodeMinCostF.point, direction);

            // Checked before the closed and empty tests, so a destination on an occupied or
            // unavailable cell is still reached from a neighbour.
            if (adjacentPoint == destination)
            {
                // find the path! build a path list!
                return new AStarNode(destination, nodeMinCostF, 0f, 0f);
            }

            if (IsInList(closedList, adjacentPoint))
			{
				continue;
			}

			if (!IsEmpty(adjacentPoint))
			{
				continue;
			}

			// Every step adds 1, so costG equals the number of steps from this search's root.
			float costG = nodeMinCostF.costG + CalcCostG(direction);
			float costH = CalcCostH(adjacentPoint, destination);

			AStarNode node = GetNodeFromList(openedList, adjacentPoint);
			if (node != null)
			{
				// A cheaper route reparents the node; costH is unchanged, so costF drops by the
				// same amount.
				if (node.costG > costG)
				{
					node.costG = costG;
					node.parent = nodeMinCostF;
				}
			}
			else
			{
				AStarNode tempNode = new AStarNode(adjacentPoint, nodeMinCostF, costG, costH);
				openedList.Add(tempNode);
			}
		}

		return nodeMinCostF;
	}

	private AStarNode GetMinCostFNodeFromList(List<AStarNode> list)
	{
		if (list.Count == 0)
		{
			return null;
		}

		// Strict less-than keeps the earliest node in the list when costF values tie.
		AStarNode minCostFNode = list[0];
		foreach (AStarNode node in list)
		{
			if (node.costF < minCostFNode.costF)
			{
				minCostFNode = node;
			}
		}

		return minCostFNode;
	}

	private AStarNode GetNodeFromList(List<AStarNode> list, Point point)
	{
		foreach (AStarNode node in list)
		{
			if (node.point == point)
			{
				return node;
			}
		}
		return null;
	}

	private bool IsInList(List<AStarNode> list, Point point)
	{
		foreach (AStarNode node in list)
		{
			if (node.point == point)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsEmpty(Point point)
	{
		return IsAvailable(point) && !IsObstacle(point);
	}

	private bool IsAvailable(Point point)
	{
		// Point.Zero is rejected first, and the bounds checks short-circuit before cellArray is
		// indexed; any cell whose value is 0, 4, 5, 6, 7 or 8 is treated as unwalkable.
		if (point != Point.Zero &&
		    0 <= point.x && point.x < MapManager.Ins.currentMapJsonData.cellWidthCount &&
            0 <= point.y && point.y < MapManager.Ins.currentMapJsonData.cellHeightCount &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 0 &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 4 &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 5 &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 6 &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 8 &&
			MapManager.Ins.currentMapJsonData.cellArray[point.x,point.y] != 7)
		{
			return true;
		}

		return false;
	}

	private bool IsObstacle(Point point)
	{
		foreach (Point item in obstacleList)
		{
			if (item == point)
			{
				return true;
			}
		}

		return false;
	}

	private float CalcCostG(PointDirections direction)
	{
		// The direction is not used, so every move costs the same.
		return 1.0f;
	}

	private float CalcCostH(Point start, Point dest)
	{
		return PointUtil.Distance(start, dest);
	}
	#endregion
}

/// <summary>
/// A search-tree node; following its parent links leads back to the root of the search that created
/// it.
/// </summary>
public class AStarNode
{
	public Point point = new Point(0, 0); // 当前节点的点
	public AStarNode parent; // 当前节点的父亲
	public float costG; // G：当前节点的代价值，1格为1个单位
	public float costH; // H：当前节点的预期代价值，即从当前节点估算到终点的最可能最短距离

	/// <summary>
	/// Root node for a search: zero costs and no parent, which ends every parent chain.
	/// </summary>
	public AStarNode(Point point)
	{
		this.point = point;
		this.parent = null;
		this.costG = 0.0f;
		this.costH = 0.0f;
	}

	public AStarNode(Point point, AStarNode parent, float costG, float costH)
	{
		this.point = point;
		this.parent = parent;
		this.costG = costG;
		this.costH = costH;
	}

	/// <summary>
	/// 预期消耗
	/// </summary>
	public float costF
	{
		// Recomputed on every read, so lowering costG in AStarCirculation changes the min-costF
		// choice at once.
		get
		{
			return costG + costH;
		}
	}

	public override string ToString()
	{
		return point.ToString();
	}
}
