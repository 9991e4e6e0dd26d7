/*
 * Handles the two month-login server replies and defines the accumulated-reward claim messages.
 * Both replies update resources and show a tip for each received item, then write into
 * MonthLoginData and fire its delegates so an open window redraws.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sign reply: stores the new resign count, adds the signed day id to hadSignDayList once, and
/// marks that day HadSignState, which redraws its cell and the progress.
/// </summary>
public class MonthLoginRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        var messageVo = baseMessageVo as MonthLoginRespMessageVo;
        //更新用户信息
        ResourceData.Ins.UpdateResource(messageVo.resource);
        //显示用户获得资源
        for (int i = 0; i < messageVo.items.Count; i++)
        {
            MediatorManager.Ins.OpenTipItemMediator(messageVo.items[i].itemId, messageVo.items[i].itemNum);
        }
        MonthLoginData.Ins.curMonthLoginMessageVo.dayReSignTimes = messageVo.resign;
        if (!MonthLoginData.Ins.curMonthLoginMessageVo.hadSignDayList.Contains(messageVo.dayOfMonth))
        {
            MonthLoginData.Ins.curMonthLoginMessageVo.hadSignDayList.Add(messageVo.dayOfMonth);
        }
        MonthLoginData.Ins.UpdateMonthLoginItem(messageVo.dayOfMonth, MonthLoginItemState.HadSignState);
    }
}

public class ReceiveAccSignAwardReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int awardId;
}

public class ReceiveAccSignAwardRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public int awardId;
    [MessageMember(2)]
    public ResourceMessageVo resource;
    [MessageMember(3)]
    public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();
}

public class ReceiveAccSignAwardRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        var messageVo = baseMessageVo as ReceiveAccSignAwardRespMessageVo;
        //更新用户信息
        ResourceData.Ins.UpdateResource(messageVo.resource);
        //显示用户获得资源
        for (int i = 0; i < messageVo.items.Count; i++)
        {
            MediatorManager.Ins.OpenTipItemMediator(messageVo.items[i].itemId, messageVo.items[i].itemNum);
        }

        // The reply's awardId becomes the new acSignRewardIndex, which the window reads for the
        // next claim and for progress.
        MonthLoginData.Ins.curMonthLoginMessageVo.acSignRewardIndex = messageVo.awardId;
        if (MonthLoginData.Ins.updateAccumulateRewardDelegate != null)
        {
            MonthLoginData.Ins.updateAccumulateRewardDelegate();
        }
    }
}
