/// <summary>
/// Handles a purchase reply. It applies the returned resources to ResourceData, shows a tip for the
/// bought item, and then lets ItemData rebuild the open purchase popup from the same resources.
/// </summary>
public class BuyWineRespReceive : BaseReceive
{
    public BuyWineRespReceive() : base()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        BuyWineRespMessageVo receive = baseMessageVo as BuyWineRespMessageVo;
        ResourceData.Ins.UpdateResource(receive.resource);
        MediatorManager.Ins.OpenTipItemMediator(receive.item.itemId, receive.item.itemNum, 3f, 0.5f, 0, -200f);
        ItemData.Ins.UpdateBuyTigerUI(receive.resource);
    }
}
