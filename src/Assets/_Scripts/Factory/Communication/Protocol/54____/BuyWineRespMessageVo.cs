//虎牢关 购买烈酒和军粮 返回

public class BuyWineRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// construct
    /// </summary>
    public BuyWineRespMessageVo()
        : base()
    {

    }

    /// <summary>
    /// resource is applied to ResourceData and then read again by ItemData.UpdateBuyTigerUI.
    /// </summary>
    [MessageMember(1)]
    public ResourceMessageVo resource;

    [MessageMember(2)]
    public ShowItemMessageVo item;
}
