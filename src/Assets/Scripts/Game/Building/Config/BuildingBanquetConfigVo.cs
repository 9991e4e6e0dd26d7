using UnityEngine;

/// <summary>
/// 宴会厅建筑配置文件表
/// </summary>
public class BuildingBanquetConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 升级奖励加成万分比
    /// </summary>
    public int reward_bonus;

    /// <summary>
    /// Init is empty; every column is used as read, nothing derived.
    /// </summary>
    public override void Init()
    {

    }
}
