/*
 * Claims a city-attack rank reward for a scene. The request sends the sceneId, and the reply
 * returns refreshed city-attack info, the awarded items and a resource update. On success the
 * handler shows one tip per item, then updates ResourceData and BattleData. Last, it plays the
 * claim effect on the battle mediator's hitCityWallRank.
 */
using System.Collections.Generic;
public class ReciveAtkCityRankAwardSendVo : BaseSendVo
{
    /// <summary>
    /// 领取排名积分奖励
    /// </summary>
    [MessageMember(1)]
    public int sceneId;

    public ReciveAtkCityRankAwardSendVo()
    {

    }
}

public class ReciveAtkCityRankAwardMessageVo : BaseMessageVo
{
    /// <summary>
    /// 打开积分面板
    /// </summary>
    [MessageMember(1)]
    public AtkCityInfoMessageVo aci;

    /// <summary>
    /// 奖励的道具
    /// </summary>
    [MessageMember(2)]
    public List<ShowItemMessageVo> awards=new List<ShowItemMessageVo>();

    [MessageMember(3)]
    public ResourceMessageVo resource;

    public ReciveAtkCityRankAwardMessageVo()
    {

    }
}

/// <summary>
/// 领取排名积分奖励
/// </summary>
public class ReciveAtkCityRankAwardReceive : BaseReceive
{
    public ReciveAtkCityRankAwardReceive()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReciveAtkCityRankAwardMessageVo vo = baseMessageVo as ReciveAtkCityRankAwardMessageVo;

        // An empty awards list shows no tips, and the resource update, info update and claim
        // effect below still run.
        foreach (ShowItemMessageVo item in vo.awards)
        {
            //活动中的积分奖励统一显示在屏幕中下部
            MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3, 0.5f, 0, -200f);
        }

        ResourceData.Ins.UpdateResource(vo.resource);
        BattleData.Ins.UpdateAtkCityInfo(vo.aci);

        //城战过程中点击领取积分奖励，播放领取动效(与上次领取的动效类似)
        MediatorManager.Ins.GetBaseMediator<BattleMediator>().hitCityWallRank.ReceiveAtkCityInfoReward();
    }
}
