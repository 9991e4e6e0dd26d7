/// <summary>
/// 展示道具
/// </summary> 
public class ShowItemMessageVo : BaseMessageVo
{
    /// <summary>道具id</summary>
    [MessageMember(1)]
    public int itemId;

    /// <summary>道具数量</summary>
    [MessageMember(2)]
    public int itemNum;
    /// <summary>
    /// Not a message member, so it is set only on the client; PushShowItemsReceive sets it to 1 or
    /// 2 for item 9000002.
    /// </summary>
    public int hpSign;

    public ShowItemMessageVo()
        : base()
    {

    }
}
