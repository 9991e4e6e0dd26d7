/*
 * Server reply to a gem upgrade: the gem before and after, a fail count and the operation code.
 */
using UnityEngine;

public class UpgradeGemMessageVo : BaseMessageVo
{
    //当前宝石
    [MessageMember(1)]
    public GemMessageVo gem;

    //升级后宝石
    [MessageMember(2)]
    public GemMessageVo nextlevelGem;

    //失败次数
    [MessageMember(3)]
    public int failcount;

    //操作方式
    [MessageMember(4)]
    public int operation;
}
