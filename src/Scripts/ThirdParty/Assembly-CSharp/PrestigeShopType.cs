/// <summary>
/// Values start at 1 with resource; treasure is 3.
/// </summary>
public enum PrestigeShopType
{
    resource = 1,           //资源
    item     = 2,           //道具
    treasure = 3            //宝物
}
