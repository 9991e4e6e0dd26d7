/// <summary>
/// 商店类型, 即 PrestigeShopConfigVo.storetype / StoreInfo.type (NPC_Shop 配置中 1 为城市声望商店)
/// </summary>
public enum StoreType
{
    shop_city = 1,  //城市声望商店
}
