/*
 * Request built by GemData.SendUpgradeGem, carrying a gem id and an int operation.
 */
using UnityEngine;

public class UpgradeGemSendVo : BaseSendVo
{
    //宝石ID
    [MessageMember(1)]
    public int gemId;

    //操作方式
    [MessageMember(2)]
    public int operation;
}
