/*
 * Handles a successful reward claim. It applies the resource update, tells ConquerData listeners
 * the claim succeeded, then shows the received items.
 */
using UnityEngine;


public class GetConquerRewardRsp : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GetConquerRewardMsgVo messageVo = baseMessageVo as GetConquerRewardMsgVo;
        ResourceData.Ins.UpdateResource(messageVo.resource);

        ConquerData.Ins.OnGetRewardsBack();
        CountryWarMgr.Ins.ShowRewards(messageVo.itemMessageVos);
    }
}
