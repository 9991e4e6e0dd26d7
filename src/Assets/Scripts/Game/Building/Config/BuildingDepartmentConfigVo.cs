using UnityEngine;

/// <summary>
/// 州府建筑配置文件表
/// </summary>
public class BuildingDepartmentConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 暴击几率1
    /// </summary>
    public float reward_crit_rate1;

    /// <summary>
    /// 暴击几率2
    /// </summary>
    public float reward_crit_rate2;

    /// <summary>
    /// Init is empty; every column is used as read, nothing derived.
    /// </summary>
    public override void Init()
    {
    }
}
