/*
 * Opens one tip popup per award, using its itemId and itemNum plus fixed display arguments. After
 * every award is shown, the whole message goes to WorldData.UpdateGAExeFinishPushMsg.
 */
using UnityEngine;

/// <summary>
/// 推送管辖事件完成信息
/// </summary>
public class GAExeFinishPushMsgReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GAExeFinishPushMsgMessageVo messageVo = baseMessageVo as GAExeFinishPushMsgMessageVo;

        foreach (ShowItemMessageVo award in messageVo.awards)
        {
            MediatorManager.Ins.OpenTipItemMediator(award.itemId, award.itemNum, 3f, 0.5f, 0f, -200f);
        }

        WorldData.Ins.UpdateGAExeFinishPushMsg(messageVo);
    }
}
