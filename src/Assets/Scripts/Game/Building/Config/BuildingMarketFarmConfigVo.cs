using UnityEngine;

public class BuildingMarketFarmConfigVo : BuildingSubConfigVo
{
    /// <summary>
    /// 市场最大容量
    /// </summary>
    public int market_capacity;

    /// <summary>
    /// 农田最大容量
    /// </summary>
    public int farmland_capacity;

    /// <summary>
    /// 市场产量/小时
    /// </summary>
    public float market_yield;

    /// <summary>
    /// 农田产量/小时
    /// </summary>
    public float farmland_yield;

    /// <summary>
    /// Capacities are whole numbers, hourly yields are floats; Init derives nothing.
    /// </summary>
    public override void Init()
    {

    }
}
