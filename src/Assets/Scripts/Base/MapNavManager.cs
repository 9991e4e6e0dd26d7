/*
 * Finds routes between a fixed set of maps. Init registers map ids 1 to 5, gives each a dense
 * index and builds a symmetric distance matrix whose edges form the chain 1-2-3 with 4 and 5
 * branching off 3. Dijkstra fills the per-index route table from one source, and NavToPos walks
 * that table back from a destination. Calls must run in that order, Init, then Dijkstra, then
 * NavToPos, because NavToPos reads the table and source index that the last Dijkstra call left
 * behind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapNavManager : Singleton<MapNavManager>
{
    /// <summary>
    /// The two maps are inverses: the id maps to a matrix index, and the index maps back to the id.
    /// </summary>
    private Dictionary<int, int> dicMapId_Index = new Dictionary<int, int>();
    private Dictionary<int, int> dicMapIndex_Id = new Dictionary<int, int>();
    private int mapIndex;
    /// <summary>
    /// Stands for infinity in the matrix and in MapRoute.distance.
    /// </summary>
    private const int NO_ROUTE = 65535;
    private int[,] adjMatrix;
    private MapRoute[] mapRoute;
    private int sourceMapIndex;

    /// <summary>
    /// Clears the dictionaries first so Init can run again. Dictionary.Add would throw on a
    /// repeated id.
    /// </summary>
    public void Init()
    {
        dicMapId_Index.Clear();
        dicMapIndex_Id.Clear();
        mapIndex = 0;

        AddMapNode(1);
        AddMapNode(2);
        AddMapNode(3);
        AddMapNode(4);
        AddMapNode(5);

        int size = dicMapId_Index.Count;
        adjMatrix = new int[size, size];
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                if (i == j)
                {
                    adjMatrix[i, j] = 0;
                }
                else
                {
                    adjMatrix[i, j] = NO_ROUTE;
                }
            }
        }

        CreateMapRoute(1, 2, 1);
        CreateMapRoute(2, 3, 1);
        CreateMapRoute(3, 4, 1);
        CreateMapRoute(3, 5, 1);
    }

    /// <summary>
    /// Indexes are handed out densely in call order. The matrix is sized from the count when Init
    /// builds it.
    /// </summary>
    public void AddMapNode(int mapId)
    {
        dicMapId_Index.Add(mapId, mapIndex);
        dicMapIndex_Id.Add(mapIndex, mapId);
        mapIndex++;
    }

    /// <summary>
    /// Sets the distance both ways. An unknown id logs and changes nothing.
    /// </summary>
    void CreateMapRoute(int mapId1, int mapId2, int distance = 1)
    {
        if (!dicMapId_Index.ContainsKey(mapId1))
        {
            LogUtil.LogError_sys("map not found : " + mapId1);
            return;
        }
        if (!dicMapId_Index.ContainsKey(mapId2))
        {
            LogUtil.LogError_sys("map not found : " + mapId2);
            return;
        }
        int index1 = dicMapId_Index[mapId1];
        int index2 = dicMapId_Index[mapId2];
        adjMatrix[index1, index2] = distance;
        adjMatrix[index2, index1] = distance;
    }

    /// <summary>
    /// Array-based Dijkstra with O(n²) cost. Each pass settles closeMapIndex, relaxes every node
    /// through it and picks the nearest unsettled node, and it stops early when none is reachable.
    /// From map 1 the distances are 2→1, 3→2, 4→3 and 5→3.
    /// </summary>
    public void Dijkstra(int sourceMapId)
    {
        if (!dicMapId_Index.ContainsKey(sourceMapId))
        {
            LogUtil.LogError_sys("map not found : " + sourceMapId);
            return;
        }
        int size = dicMapId_Index.Count;
        mapRoute = new MapRoute[size];
        for (int i = 0; i < size; i++)
        {
            mapRoute[i] = new MapRoute();
        }
        sourceMapIndex = dicMapId_Index[sourceMapId];
        mapRoute[sourceMapIndex].distance = 0;
        int closeMapIndex = sourceMapIndex;
        for (int i = 0; i < size; i++)
        {
            int min = NO_ROUTE;
            int min_index = 0;
            mapRoute[closeMapIndex].mapAdd = true;
            for (int j = 0; j < size; j++)
            {

                // Adding NO_ROUTE to any non-negative distance is never below the 65535 start
                // value, so missing edges never relax a node.
                if (mapRoute[j].distance > mapRoute[closeMapIndex].distance + adjMatrix[closeMapIndex, j])
                {
                    mapRoute[j].distance = mapRoute[closeMapIndex].distance + adjMatrix[closeMapIndex, j];
                    mapRoute[j].prevMapIndex = closeMapIndex;
                }

                if (mapRoute[j].distance < min && !mapRoute[j].mapAdd)
                {
                    min = mapRoute[j].distance;
                    min_index = j;
                }
            }
            if (min == NO_ROUTE)
            {
                break;
            }
            closeMapIndex = min_index;
        }
    }

    /// <summary>
    /// Returns the maps to visit after the source, with the next step on top. For example, source 1
    /// and destination 4 pop as 2, 3, 4. When the destination is the source, the stack is empty.
    /// </summary>
    public Stack<int> NavToPos(int destMapId)
    {
        if (!dicMapId_Index.ContainsKey(destMapId))
        {
            LogUtil.LogError_sys("map not found : " + destMapId);
            return null;
        }
        int destMapIndex = dicMapId_Index[destMapId];
        int currIndex = destMapIndex;
        Stack<int> path = new Stack<int>();


        while (currIndex != sourceMapIndex)
        {
            path.Push(dicMapIndex_Id[currIndex]);
            currIndex = mapRoute[currIndex].prevMapIndex;
        }
        return path;

    }

    /// <summary>
    /// Route state for one node: the predecessor index, whether the node is settled, and the best
    /// distance, which starts at the NO_ROUTE value.
    /// </summary>
    class MapRoute
    {
        public int prevMapIndex;
        public bool mapAdd;
        public int distance = 65535;
    }
}
