/*
 * Defines the open-chest request and reply messages, where each MessageMember number fixes a
 * field's position in the message. It also defines the receiver for a successful reply, which
 * updates resources and then shows a tip for each awarded item.
 */
using UnityEngine;
using System.Collections.Generic;

//打开宝箱请求
public class OpenTreasureChestsReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public int id;
    [MessageMember(2)]
    public int num;
}
//打开宝箱响应
public class OpenTreasureChestsRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public ResourceMessageVo resource;//改变资源（钱粮等等）
    [MessageMember(2)]
    public List<ShowItemMessageVo> awards = new List<ShowItemMessageVo>();//获得奖励物品

}
//打开宝箱响应
public class OpenTreasureChestsRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        OpenTreasureChestsRespMessageVo vo = baseMessageVo as OpenTreasureChestsRespMessageVo;
        ResourceData.Ins.UpdateResource(vo.resource);
        foreach (ShowItemMessageVo item in vo.awards)
        {
            //打开提示
            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0f, -200f);
            // Checked once per award; with an empty awards list, the chest reward selection window
            // is left open.
            if (MediatorManager.Ins.GetBaseMediator<BagSelectBoxRewardMediator>().IsOpen) //如果打开给出操作结束,关闭界面
            {
                MediatorManager.Ins.GetBaseMediator<BagSelectBoxRewardMediator>().BtnClickClose(null);
            }
        }
    }
}
