using UnityEngine;

/// <summary>
/// 仓库建筑配置文件表
/// </summary>
public class BuildingWarehouseConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 玩家最大容量
    /// </summary>
    public int grain_capacity;

    /// <summary>
    /// 银币最大容量
    /// </summary>
    public int silver_capacity;

    /// <summary>
    /// 大理石最大容量
    /// </summary>
    public int marble_capacity;

    /// <summary>
    /// Init is empty; the three capacities are used as read, nothing derived.
    /// </summary>
    public override void Init()
    {

    }
}
