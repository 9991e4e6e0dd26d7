/*
 * Configuration record for a portal: its name, source and destination ids, and source and
 * destination positions.
 */
using UnityEngine;

public class PortalConfigVo : BaseConfigVo
{
    public string name;
    public int source;
    public int dest;
    public Vector3 sourcePos;
    private float sourcePosX = 0;
    private float sourcePosY = 0;
    public Vector3 destPos;
    private float destPosX = 0;
    private float destPosY = 0;
}
