/// <summary>
/// Purchase request holding an item id and a count; ItemData.SendBuyReq builds and sends it.
/// </summary>
public class BuyReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int id;

    [MessageMember(2)]
    public int count;

    public BuyReqSendVo()
        : base()
    {

    }    
}
