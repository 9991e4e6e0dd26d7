/*
 * Sub-config that adds an integer technological_point; Init is empty.
 */
using UnityEngine;

/// <summary>
/// 军事院建筑配置文件表
/// </summary>
public class BuildingMilitaryConfigVo : BuildingSubConfigVo
{
    public int technological_point;

    public override void Init()
    {
    }
}
