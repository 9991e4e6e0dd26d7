/// <summary>
/// 活动界面类型常量, 与活动消息的 uiType (int) 直接比较, 取值同 ActivityUIType
/// </summary>
public static class AActivityType
{
    public const int Accumulate = (int)ActivityUIType.AccumulateType;          //累计充值
    public const int LimitShop = (int)ActivityUIType.SpecialOfferShopType;     //宝箱商店
    public const int RepeatRecharge = (int)ActivityUIType.RepeatTopUpType;     //重复充值
    public const int KeepRecharge = (int)ActivityUIType.KeepTopUpType;         //持续充值
    public const int GiftBagCode = (int)ActivityUIType.GiftBagCodeType;        //礼包码
    public const int Rank = (int)ActivityUIType.RankType;                      //排行
}
