/*
 * Defines the wire messages for the VIP gift screen and the receivers that apply server replies.
 * The info request carries no fields, and its reply lists every id already claimed. The claim
 * request sends one value, and its reply returns the claimed vipId, the resources and the item
 * rewards. Both receivers write reward states into VipData.
 */
using System.Collections.Generic;

/// <summary>
/// vip界面数据
/// </summary>
public class GetGiftBagInfoReqSendVo : BaseSendVo
{
}
/// <summary>
/// vip界面数据
/// </summary>
public class GetGiftBagInfoRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// vipID
    /// </summary>
    [MessageMember(1)]
    public List<int> hadReceiveId = new List<int>();
}
/// <summary>
/// vip界面数据
/// </summary>
public class GetGiftBagInfoRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetGiftBagInfoRespMessageVo getGiftBagInfoRespMessageVo = baseMessageVo as GetGiftBagInfoRespMessageVo;
        // The list overload is used, so every listed id is marked claimed before
        // updateCurVipDelegate fires once for the batch.
        VipData.Ins.UpdateVip(getGiftBagInfoRespMessageVo.hadReceiveId, VipGetRewardState.HasGetRewardState);
    }
}
/// <summary>
/// 领取信息
/// </summary>
public class ReceiveVipGiftReqSendVo : BaseSendVo
{
    /// <summary>
    /// vipID
    /// </summary>
    [MessageMember(1)]
    public int vipLevel;
}
/// <summary>
/// 领取返回
/// </summary>
public class ReceiveVipGiftRespMessageVo : BaseMessageVo
{
    /// <summary>
    /// vipID
    /// </summary>
    [MessageMember(1)]
    public int vipId;

    /// <summary>
    /// 资源
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
    /// <summary>
    /// 货币、物品、装备列表
    /// </summary>
    [MessageMember(3)]
    public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();
}
/// <summary>
/// 领取返回
/// </summary>
public class ReceiveVipGiftRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveVipGiftRespMessageVo receiveVipGiftRespMessageVo = baseMessageVo as ReceiveVipGiftRespMessageVo;

        // Resources are applied before any reward tip is shown.
        ResourceData.Ins.UpdateResource(receiveVipGiftRespMessageVo.resource);

        foreach (var item in receiveVipGiftRespMessageVo.items)
        {
            // Each reward item opens its own tip, in list order.
            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0f, -200f);
        }

        // The cached state is stored before the mediator redraws that button, so the button and
        // GetVipVo agree.
        VipData.Ins.UpdateVip(receiveVipGiftRespMessageVo.vipId, VipGetRewardState.HasGetRewardState);
        MediatorManager.Ins.GetBaseMediator<VipMediator>().RefreshGetRewardBtnStateShow(VipGetRewardState.HasGetRewardState, receiveVipGiftRespMessageVo.vipId);
    }
}
