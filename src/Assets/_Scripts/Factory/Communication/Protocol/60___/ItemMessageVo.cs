/// <summary>
/// 道具信息
/// </summary> 
public class ItemMessageVo : BaseMessageVo
{
    /// <summary>道具id 道具配表id</summary>
    [MessageMember(1)]
    public int itemid;

    /// <summary>玩家id</summary>
    [MessageMember(2)]
    public long roleid;

    /// <summary>道具数量</summary>
    [MessageMember(3)]
    public int itemNum;

    /// <summary>道具参数。（程序用）</summary>
    [MessageMember(4)]
    public string param;
    /// <summary>
    /// construct
    /// </summary>
    public ItemMessageVo()
        : base()
    {

    }

    public void UpdateParam()
    {

    }
}
