using UnityEngine;

/// <summary>
/// Shared per-level cost and time. The build views show need_silver before need_marble and divide
/// by time.
/// </summary>
public class BuildingSubConfigVo : BaseConfigVo
{
    /// <summary>
    /// 消耗银币数量
    /// </summary>
    public int need_silver;

    /// <summary>
    /// 消耗大理石数量
    /// </summary>
    public int need_marble;

    /// <summary>
    /// 提供建筑经验
    /// </summary>
    public int exp;

    /// <summary>
    /// 周期时间
    /// </summary>
    public int time;
}
