/*
 * Applies the end of an expedition fight in a fixed order: resources, then expedition info, then
 * the result. The result update opens the expedition result window, so the first two updates are
 * already done when that window shows.
 */
using System.Collections.Generic;

public class ExpedFightFinishNotifyMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public bool isWin;
    [MessageMemberAttribute(2)]
    public bool baocangState;
    [MessageMemberAttribute(3)]
    public ResourceMessageVo resource;
    /// <summary>
    /// ei carries attribute number 5 while rewards below carries 4, so the numbers do not follow
    /// declaration order.
    /// </summary>
    [MessageMemberAttribute(5)]
    public ExpedInfoMessageVo ei;
    /// <summary>
    /// Starts as an empty list rather than null.
    /// </summary>
    [MessageMemberAttribute(4)]
    public List<ShowItemMessageVo> rewards = new List<ShowItemMessageVo>();
}

public class ExpedFightFinishNotifyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExpedFightFinishNotifyMessageVo messageVo = baseMessageVo as ExpedFightFinishNotifyMessageVo;
        ResourceData.Ins.UpdateResource(messageVo.resource);
        ExpeditionData.Ins.UpdateCurExpedInfo(messageVo.ei);
        ExpeditionData.Ins.UpdateBattleResult(messageVo.isWin, messageVo.baocangState, messageVo.rewards);
    }
}
