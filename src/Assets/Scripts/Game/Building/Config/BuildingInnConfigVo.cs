using UnityEngine;

/// <summary>
/// 招贤馆建筑配置文件表
/// </summary>
public class BuildingInnConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 酒馆开启最多可同时刷新次数
    /// </summary>
    public int reward_bonus;
    public int limit;

    /// <summary>
    /// Init is empty; every column is used as read, nothing derived.
    /// </summary>
    public override void Init()
    {
    }
}
