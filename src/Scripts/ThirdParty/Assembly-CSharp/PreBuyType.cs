/// <summary>
/// none is 0; timeless is 4.
/// </summary>
public enum PreBuyType
{
    none,
    needLevel,       //需要等级购买
    vipLevel,        //需要vip等级购买
    canbuy,          //可以购买
    timeless,        //过期
}
