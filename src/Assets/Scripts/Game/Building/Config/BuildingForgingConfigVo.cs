/*
 * Forging sub-config that adds one cost-reduction ratio; Init is empty.
 */
using UnityEngine;

public class BuildingForgingConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 背包使用祥瑞升星花费减免万分比
    /// </summary>
    public float enhanced_reduction;

    public override void Init()
    {
    }
}
