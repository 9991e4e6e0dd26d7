using UnityEngine;

/// <summary>
/// Server data for one gem. The MessageMember numbers fix each field's slot and must stay in step
/// with the other side.
/// </summary>
public class GemMessageVo : BaseMessageVo
{
    /// <summary>
    /// 宝石ID
    /// </summary>
    [MessageMember(1)]
    public int gemid;

    /// <summary>
    /// 宝石数量
    /// </summary>
    [MessageMember(2)]
    public int gemcount;

    /// <summary>
    /// 概率
    /// </summary>
    [MessageMember(3)]
    public int probability;
}
