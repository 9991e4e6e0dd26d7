using UnityEngine;

/// <summary>
/// 兵营建筑配置文件表
/// </summary>
public class BuildingArmyConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 兵书点上限倍率
    /// </summary>
    public int book_production;

    /// <summary>
    /// 资源运输上限
    /// </summary>
    public int capacity;

    /// <summary>
    /// Init is empty; every column is used as read, nothing derived.
    /// </summary>
    public override void Init()
    {
    }
}
