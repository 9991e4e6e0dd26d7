/// <summary>
/// 全局配置
/// </summary>
public class GlobalConfig
{
    /// <summary>
    /// 物品id除以它得到物品类型(ItemType) 例 2010501 / 1000000 = 2 武将
    /// </summary>
    public static int itemTypeDeviation = 1000000;

    /// <summary>
    /// 武将id除以它得到武将类型(去掉最后两位品质)
    /// </summary>
    public static int generalRarityDeviation = 100;
}
