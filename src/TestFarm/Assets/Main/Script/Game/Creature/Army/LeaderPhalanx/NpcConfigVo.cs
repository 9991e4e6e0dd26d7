/*
 * Npc config record holding a map id, a spawn position and facing as vectors alongside private x,
 * z and y-angle floats, a level, and a dialog list.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Npc配置
/// </summary>
public class NpcConfigVo : CreatureConfigVo
{
    public int map_id;
    public Vector3 position;              //出生位置x,y
    private float position_x;
    private float position_z;
    public Vector3 eulerAngles;           //Npc角度
    private float eulerAngles_y;
    public int level;
    public List<NpcDialog> dialogList = new List<NpcDialog>();
}
