/*
 * Server push of items to display, read by PushShowItemsReceive.
 */
using System.Collections.Generic;

/// <summary>
/// 由服务器推送,展示道具
/// </summary>
public class PushShowItemsMessageVo : BaseMessageVo
{
    ///<summary>展示的奖励</summary>
    [MessageMember(1)]
    public List<ShowItemMessageVo> showItems = new List<ShowItemMessageVo>();
    /// <summary>
    /// Display mode. The receiver handles 0 to 5; any other value shows nothing.
    /// </summary>
    [MessageMember(2)]
    public int type;

    /// <summary>
    /// Parsed as a creature uid, but only when type is 2.
    /// </summary>
    [MessageMember(3)]
    public string param;

    /// <summary>
    /// construct
    /// </summary>
    public PushShowItemsMessageVo() : base()
    {

    }
}
