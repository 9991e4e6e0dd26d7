using UnityEngine;

/// <summary>
/// 商行建筑配置文件表
/// </summary>
public class BuildingFirmConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 升级奖励加成
    /// </summary>
    public int reward_bonus;

    /// <summary>
    /// Init is empty; every column is used as read, nothing derived.
    /// </summary>
    public override void Init()
    {
    }
}
