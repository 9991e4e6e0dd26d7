/*
 * Console program that finds shortest paths on an undirected weighted graph using O(n²) Dijkstra
 * with ClassNode state per vertex. It reads the vertex count, the edges and a source vertex. It
 * then prints each vertex's distance and settled flag. After that it keeps printing the path back
 * to the source for each destination entered, and stops on an out-of-range input.
 */
using System;

//Dijkstra算法C#实现

namespace DijkstraConsole
{
    class Program
    {
        public const int MAXINT = 65535;

        public static void Main(string[] args)
        {
            Console.Write("请输入顶点数: ");
            int cNodeNum = GameUtil.IntParse(Console.ReadLine());
            ClassNode[] cNode = new ClassNode[cNodeNum];
            int[,] cNodeTable = new int[cNodeNum,cNodeNum];
            for (int i=0;i<cNodeNum;i++)
            {
                for (int j=0;j< cNodeNum; j++)
                {
                    // Every pair starts with no edge (MAXINT), except a vertex to itself, which is
                    // 0.
                    cNodeTable[i, j] = MAXINT;
                }
                cNode[i] = new ClassNode();
                cNodeTable[i, i] = 0;
            }
            Console.Write("请输入边数: ");
            int cLineNum = GameUtil.IntParse(Console.ReadLine());
            Console.WriteLine();
            Console.WriteLine("=============基础数据输入=============");
            int tStart, tEnd, tLen;
            for (int i=0;i<cLineNum;i++)
            {
                Console.Write("请输入起点: ");
                tStart = GameUtil.IntParse(Console.ReadLine());
                Console.Write("请输入终点: ");
                tEnd = GameUtil.IntParse(Console.ReadLine());
                Console.Write("请输入距离: ");
                tLen = GameUtil.IntParse(Console.ReadLine());

                // Edges are stored both ways. A repeated pair overwrites the earlier length.
                cNodeTable[tStart, tEnd] = tLen;
                cNodeTable[tEnd, tStart] = tLen;
                Console.WriteLine("起点："+tStart+"   终点："+tEnd+"   距离："+tLen);
            }
            Console.WriteLine("======================================");

            Console.Write("请输入源点: ");
            int tSource = GameUtil.IntParse(Console.ReadLine());

            cNode[tSource].nodeLen = 0;
            int k = tSource;
            for (int i=0;i<cNodeNum;i++)
            {
                int tMax = MAXINT;
                int tMin = 0;

                cNode[k].nodeAdd = true;
                for (int j=0;j<cNodeNum;j++)
                {
                    // Relaxes distances through k. If k is at distance 4 and the edge is 3, a
                    // vertex at 9 drops to 7 and gets k as its predecessor. Missing edges add
                    // MAXINT, so they cannot lower a real distance.
                    if (cNode[j].nodeLen > cNode[k].nodeLen + cNodeTable[k,j])
                    {
                        cNode[j].nodeLen = cNode[k].nodeLen + cNodeTable[k, j];
                        cNode[j].nodePre = k;
                    }
                    // The same pass picks the unsettled vertex with the smallest distance to
                    // settle next.
                    if (cNode[j].nodeLen < tMax && !cNode[j].nodeAdd)
                    {
                        tMax = cNode[j].nodeLen;
                        tMin = j;
                    }
                }
                // Stops once no reachable unsettled vertex is left.
                if (tMax == MAXINT)
                {
                    break;
                }
                k = tMin;
            }

            for (int i=0;i<cNodeNum;i++)
            {
                Console.WriteLine(cNode[i].nodeLen + "     " + cNode[i].nodeAdd);
            }

            do
            {
                Console.Write("请输入目的地: ");
                tEnd = GameUtil.IntParse(Console.ReadLine());
                // Any value outside 0 to cNodeNum-1 ends the query loop.
                if (tEnd < 0 || tEnd >= cNodeNum)
                {
                    break;
                }

                int tPath = tEnd;
                // Follows predecessors back to the source and prints, for example, "3 <- 1 <- 0".
                while (tPath!=tSource)
                {
                    Console.Write(tPath + " <- ");
                    tPath = cNode[tPath].nodePre;
                }
                Console.WriteLine(tSource);
                Console.WriteLine("Distance: " + cNode[tEnd].nodeLen);

            } while (tEnd<cNodeNum);
        }
    }
}
