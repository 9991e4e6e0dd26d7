/*
 * Holds shortest-path state for one vertex: its predecessor, its best distance (MAXINT means
 * unreached) and whether it is settled.
 */
using UnityEngine;


public class ClassNode
{
    public const int MAXINT = 65535;
    public int nodePre;
    public int nodeLen;
    public bool nodeAdd;
    public ClassNode()
    {
        nodeLen = MAXINT;
        nodeAdd = false;
    }
}
