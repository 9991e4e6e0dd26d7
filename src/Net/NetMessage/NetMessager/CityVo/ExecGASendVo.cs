/*
 * Request to run affair gaId in city cityId, with rewardNumber and an isAuto flag.
 */
using UnityEngine;

/// <summary>
/// 执行管辖事件
/// </summary>
public class ExecGASendVo : BaseSendVo
{
    //系统事件类型
    [MessageMember(1)]
    public int gaId;

    [MessageMember(2)]
    public int cityId;

    [MessageMember(3)]
    public int rewardNumber;

    [MessageMember(4)]
    public bool isAuto;
}
