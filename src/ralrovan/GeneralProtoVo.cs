/*
 * Defines the request and response messages for generals and the receivers that apply each
 * response to client state. A request carries a general type plus any gem or equipment id; a
 * response bundles the updated GeneralMessageVo with resources, and sometimes the team or recruit
 * info. Each receiver casts the message, then updates ResourceData, the GeneralData team and
 * general, RecruitData and mediators in a fixed order. Most finish with
 * GeneralData.Ins.UpdateTeamFighting(true) so the team's fighting value follows the change. The
 * MessageMember numbers identify each field of a message.
 */
using System;
using System.Collections.Generic;

public class TeamMessageVo : BaseMessageVo
{
    // 队伍位置的id的字段表  generalTypes[0] 是第一个位置的武将类型  值为0时 代表没有武将上阵    generalTypes[8]是第九个位置
    [MessageMember(1)]
    public int[] generalTypes;
}

/// <summary>
/// Complete state of one general as received; GeneralData.UpdateGeneral consumes it in the
/// receivers below. Member number 4 is not used here.
/// </summary>
public class GeneralMessageVo : BaseMessageVo
{
    //武将type
    [MessageMember(1)]
    public int type;
    //统领id
    [MessageMember(2)]
    public int leaderId;
    //角色id
    [MessageMember(3)]
    public long roleid;
    //忠诚
    [MessageMember(5)]
    public int loyal;
    //授印状态
    [MessageMember(6)]
    public int grantState;
    //强化率
    [MessageMember(7)]
    public float strongRate;
    //忠心生命
    [MessageMember(8)]
    public int loyalHp;
    //忠心攻击
    [MessageMember(9)]
    public int loyalAttack;
    //忠心防御
    [MessageMember(10)]
    public int loyalDefense;
    //宝石ID
    [MessageMember(11)]
    public int gemId;
    //状态
    [MessageMember(12)]
    public int state;

    [MessageMember(13)]
    public int hp;
    [MessageMember(14)]
    public int attack;
    [MessageMember(15)]
    public int defense;
    [MessageMember(16)]
    public int commander;
    [MessageMember(17)]
    public int courage;
    [MessageMember(18)]
    public int maxLoyal;
    [MessageMember(19)]
    public int relieveGrantCount;
    [MessageMember(20)]
    public float moveSpeed;
    /// <summary>
    /// 装备组id
    /// </summary>
    [MessageMember(21)]
    public long[] equipArr;
    /// <summary>
    /// 装备组品质id
    /// </summary>
    [MessageMember(22)]
    public int equipSuitQualityId;
    /// <summary>
    /// 装备组强化id
    /// </summary>
    [MessageMember(23)]
    public int equipSuitReinforceId;
    /// <summary>
    /// FetterMgr.IsShowGrabTips counts a leader toward a bond only when this is true, while
    /// GetFetterConfigVo ignores it.
    /// </summary>
    [MessageMember(24)]
    public bool isExist;
}


#region 升级武将
/// <summary>
/// 升级武将
/// </summary>
public class GeneralUpgradeSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}
/// <summary>
/// 升级武将
/// </summary>
public class GeneralUpgradeMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 升级武将,返回响应	2001
/// </summary>
public class GeneralUpgradeReceive : BaseReceive
{
    /// <summary>
    /// Resources are applied first, then the leader comparison is made, then the stored general is
    /// replaced and the info panel and team fighting value refresh.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralUpgradeMessageVo generalUpgradeMessageVo = baseMessageVo as GeneralUpgradeMessageVo;
        //更新 资源信息
        ResourceData.Ins.UpdateResource(generalUpgradeMessageVo.resource);
        bool playLeaderUpdateEffect = false;
        if (generalUpgradeMessageVo.general != null)
        {
            // Reads the stored general's configVo.id before UpdateGeneral replaces it and compares
            // it with the incoming leaderId; a larger value, such as 1204 against 1203, means the
            // leader rank rose and the effect should play.
            GeneralVo generalVo = GeneralData.Ins.GetGeneral(generalUpgradeMessageVo.general.type);
            //统帅等级提升
            if (generalUpgradeMessageVo.general.leaderId > generalVo.configVo.id)
            {
                playLeaderUpdateEffect = true;
            }
        }
        //更新武将信息
        GeneralData.Ins.UpdateGeneral(generalUpgradeMessageVo.general, true);
        // UpgradeResult runs after the update, with the general type and whether to play the
        // leader effect.
        MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().UpgradeResult(generalUpgradeMessageVo.general.type, playLeaderUpdateEffect);

        // Recomputes the team fighting value after the general changed; every receiver here that
        // calls it passes true.
        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 授印
/// <summary>
/// 武将授印
/// </summary>
public class GeneralGrantSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}
/// <summary>
/// 授印信息
/// </summary>
public class GeneralGrantMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 授印,返回响应	2201
/// </summary>
public class GeneralGrantReceive : BaseReceive
{
    /// <summary>
    /// Updates resources and the stored general, then calls GrantSuccess with the received general;
    /// unlike the upgrade receiver, the fighting value is not recomputed.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralGrantMessageVo generalGrantMessageVo = baseMessageVo as GeneralGrantMessageVo;
        ResourceData.Ins.UpdateResource(generalGrantMessageVo.resource);
        GeneralData.Ins.UpdateGeneral(generalGrantMessageVo.general, true);
        MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().GrantSuccess(generalGrantMessageVo.general);
    }
}
#endregion

#region 解除授印
/// <summary>
/// 武将解除授印
/// </summary>
public class GeneralGrantRelieveSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}
/// <summary>
/// 武将解除授印返回数据信息
/// </summary>
public class GeneralGrantRelieveMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;

    /// <summary>
    /// 队伍信息
    /// </summary>
    [MessageMember(3)]
    public TeamMessageVo team;
    /// <summary>
    /// Recruit info returned with the response and applied to RecruitData by
    /// GeneralGrantRelieveReceive.
    /// </summary>
    [MessageMember(4)]
    public RecruitGeneralInfoMessageVo recruitGeneralInfo;

}
/// <summary>
/// 解除授印,返回响应	2301
/// </summary>
public class GeneralGrantRelieveReceive : BaseReceive
{
    /// <summary>
    /// All data updates come first (resources, team before the general, then recruit info), then
    /// the UI: a popup naming the leader, closing the general info panel and refreshing the team
    /// view, and finally the fighting value.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralGrantRelieveMessageVo generalGrantRelieveMessageVo = baseMessageVo as GeneralGrantRelieveMessageVo;
        ResourceData.Ins.UpdateResource(generalGrantRelieveMessageVo.resource);
        GeneralData.Ins.UpdateTeam(generalGrantRelieveMessageVo.team);
        GeneralData.Ins.UpdateGeneral(generalGrantRelieveMessageVo.general, true);
        RecruitData.Ins.UpdateRecruitGeneralInfo(generalGrantRelieveMessageVo.recruitGeneralInfo);
        // The leader config id is the general type times 100, e.g. type 12 looks up 1200.
        LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalGrantRelieveMessageVo.general.type * 100);
        if (leaderConfigVo != null)
        {
            MediatorManager.Ins.OpenPopUpMediatorOne(string.Format(Language.GetTextByLanguageId(632), leaderConfigVo.name), null);
        }
        else
        {
            // A missing row only logs; the panels below are still closed and refreshed.
            LogUtil.LogError_sys("武将授印解除返回 leaderConfigVo 未找到：generalType = " + generalGrantRelieveMessageVo.general.type, false);
        }
        // The info panel is closed because the general it showed has just had its grant removed
        // and the team changed.
        MediatorManager.Ins.GetBaseMediator<GeneralInfoMediator>().Close(null);
        MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Refresh();

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 装宝石
/// <summary>
/// 武将装宝石
/// </summary>
public class GeneralGemInSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
    /// <summary>
    /// 宝石Id
    /// </summary>
    [MessageMember(2)]
    public int gemId;
}
/// <summary>
/// 装备宝石返回数据信息
/// </summary>
public class GeneralGemInMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 装备宝石,返回响应 2401
/// </summary>
public class GeneralGemInReceive : BaseReceive
{
    /// <summary>
    /// Inserting a gem changes stats, so after resources and the general are updated the team
    /// fighting value is recomputed.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralGemInMessageVo generalGemInMessageVo = baseMessageVo as GeneralGemInMessageVo;
        ResourceData.Ins.UpdateResource(generalGemInMessageVo.resource);
        GeneralData.Ins.UpdateGeneral(generalGemInMessageVo.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 卸载宝石
/// <summary>
/// 武将卸载宝石
/// </summary>
public class GeneralGemOutSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}
/// <summary>
/// 卸载宝石返回数据信息
/// </summary>
public class GeneralGemOutMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 卸载宝石,返回响应 2501
/// </summary>
public class GeneralGemOutReceive : BaseReceive
{
    /// <summary>
    /// Same three steps as gem insertion, applied after the gem is removed.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralGemOutMessageVo generalGemOutMessageVo = baseMessageVo as GeneralGemOutMessageVo;
        ResourceData.Ins.UpdateResource(generalGemOutMessageVo.resource);
        GeneralData.Ins.UpdateGeneral(generalGemOutMessageVo.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 装备一个装备
/// <summary>
/// 武将装备装备接口
/// </summary>
public class GeneralEquipsInSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;

    /// <summary>
    /// 装备Id
    /// </summary>
    [MessageMember(2)]
    public long equipId;
}
/// <summary>
/// 装备装备接口返回数据信息
/// </summary>
public class GeneralEquipsInMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 装备一个装备,返回响应 2601
/// </summary>
public class GeneralEquipsInReceive : BaseReceive
{
    /// <summary>
    /// Same three steps for equipping one item: resources, the general with its new equipArr, then
    /// the fighting value.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralEquipsInMessageVo generalEquipsInMessage = baseMessageVo as GeneralEquipsInMessageVo;
        ResourceData.Ins.UpdateResource(generalEquipsInMessage.resource);
        GeneralData.Ins.UpdateGeneral(generalEquipsInMessage.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 装备全部装备
/// <summary>
/// 武将全部装备接口
/// </summary>
public class GeneralEquipsAllInSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}
/// <summary>
/// 装备全部装备接口返回数据信息
/// </summary>
public class GeneralEquipsAllInMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 全部装备,返回响应 2701
/// </summary>
public class GeneralEquipsAllInReceive : BaseReceive
{
    /// <summary>
    /// Equipping everything at once still arrives as a single general, so the same three steps
    /// apply.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralEquipsAllInMessageVo generalEquipsAllInMessage = baseMessageVo as GeneralEquipsAllInMessageVo;
        ResourceData.Ins.UpdateResource(generalEquipsAllInMessage.resource);
        GeneralData.Ins.UpdateGeneral(generalEquipsAllInMessage.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 卸载一个装备
/// <summary>
/// 武将卸载装备接口
/// </summary>
public class GeneralEquipsOutSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
    /// <summary>
    /// 装备Id
    /// </summary>
    [MessageMember(2)]
    public long equipId;
}
/// <summary>
/// 卸载一个装备接口返回数据信息
/// </summary>
public class GeneralEquipsOutMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
/// <summary>
/// 卸载一个装备,返回响应 2801
/// </summary>
public class GeneralEquipsOutReceive : BaseReceive
{
    /// <summary>
    /// Same three steps after one item is taken off.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralEquipsOutMessageVo generalEquipsOutMessageVo = baseMessageVo as GeneralEquipsOutMessageVo;
        ResourceData.Ins.UpdateResource(generalEquipsOutMessageVo.resource);
        GeneralData.Ins.UpdateGeneral(generalEquipsOutMessageVo.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 修改武将队伍（包括武将多场景）	3001
/// <summary>
/// 修改武将队伍（包括武将多场景）
/// </summary>
public class GeneralTeamChangeSendVo : BaseSendVo
{
    /// <summary>
    /// 修改后的武将队伍(长度为9)
    /// </summary>
    [MessageMember(1)]
    public int[] generalTypes;
}
/// <summary>
/// 修改武将队伍（包括武将多场景）
/// </summary>
public class GeneralTeamChangeMessageVo : BaseMessageVo
{
    /// <summary>
    ///武将队伍
    /// </summary>
    [MessageMember(1)]
    public TeamMessageVo team;
    /// <summary>
    ///武将信息
    /// </summary>
    [MessageMember(2)]
    public List<GeneralMessageVo> generals = new List<GeneralMessageVo>();
}
/// <summary>
///修改武将队伍  3101
/// </summary>
public class GeneralTeamChangeReceive : BaseReceive
{
    /// <summary>
    /// Team first, then the list of generals through the list overload, which takes no flag, then
    /// the fighting value.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralTeamChangeMessageVo generalTeamChangeMessageVo = baseMessageVo as GeneralTeamChangeMessageVo;
        GeneralData.Ins.UpdateTeam(generalTeamChangeMessageVo.team);
        GeneralData.Ins.UpdateGeneral(generalTeamChangeMessageVo.generals);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion

#region 武将补充忠诚 3301
/// <summary>
/// 武将补充忠诚
/// </summary>
public class GeneralAddLoyalsSendVo : BaseSendVo
{
    /// <summary>
    /// 武将类型 
    /// </summary>
    [MessageMember(1)]
    public int generalType;
}

/// <summary>
/// 武将补充忠诚返回数据信息
/// </summary>
public class GeneralAddLoyalsMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将信息
    /// </summary>
    [MessageMember(1)]
    public GeneralMessageVo general;

    /// <summary>
    /// 资源信息
    /// </summary>
    [MessageMember(2)]
    public ResourceMessageVo resource;

}
/// <summary>
/// 武将补充忠诚,返回响应 3401
/// </summary>
public class GeneralAddLoyalsReceive : BaseReceive
{
    /// <summary>
    /// Restoring loyalty follows the same resources, general and fighting value steps.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralAddLoyalsMessageVo generalAddLoyalsMessageVo = baseMessageVo as GeneralAddLoyalsMessageVo;
        ResourceData.Ins.UpdateResource(generalAddLoyalsMessageVo.resource);
        GeneralData.Ins.UpdateGeneral(generalAddLoyalsMessageVo.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);
    }
}
#endregion
#region 推送武将信息
/// <summary>
/// 主动推送 3901
/// </summary>
public class PushGeneralDataMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将列表
    /// </summary>
    [MessageMember(1)]
    public List<GeneralMessageVo> general = new List<GeneralMessageVo>();
}
/// <summary>
/// 推送武将信息
/// </summary>
public class PushGeneralDataReceive : BaseReceive
{
    /// <summary>
    /// Passes the whole list to the list overload; no fighting value is recomputed and no UI is
    /// touched.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        PushGeneralDataMessageVo pushGeneralDataMessageVo = baseMessageVo as PushGeneralDataMessageVo;

        GeneralData.Ins.UpdateGeneral(pushGeneralDataMessageVo.general);
    }
}
#endregion
/// <summary>
/// 被抢夺武将信息
/// </summary>
public class GeneralRobInfoMessageVo : BaseMessageVo
{
    /// <summary>
    /// 被抢夺武将类型
    /// </summary>
    [MessageMember(1)]
    public int robbedGeneralId;
    /// <summary>
    /// 抢夺者名字
    /// </summary>
    [MessageMember(2)]
    public string robberName;
    /// <summary>
    /// /抢夺者阵营
    /// </summary>
    [MessageMember(3)]
    public int robberCamp;
    /// <summary>
    /// 抢夺者头像
    /// </summary>
    [MessageMember(4)]
    public int robberIcon;
}
/// <summary>
/// 武将被抢夺推送 3902
/// </summary>
public class GeneralRobbedNotifyMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public TeamMessageVo team;

    [MessageMember(2)]
    public GeneralMessageVo general;
    /// <summary>
    /// Who took the general; the receiver queues it on GeneralData before any other update.
    /// </summary>
    [MessageMember(3)]
    public GeneralRobInfoMessageVo generalRobInfo;

    [MessageMember(4)]
    public RecruitGeneralInfoMessageVo recruitGeneralInfo;
}
/// <summary>
/// 武将被抢夺推送
/// </summary>
public class GeneralRobbedNotifyReceive : BaseReceive
{
    /// <summary>
    /// Queues the robbery info first, then updates team, general and fighting value, and applies
    /// recruit info last.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralRobbedNotifyMessageVo generalRobbedNotifyMessageVo = baseMessageVo as GeneralRobbedNotifyMessageVo;
        GeneralData.Ins.RobGeneralEnqueue(generalRobbedNotifyMessageVo.generalRobInfo);

        GeneralData.Ins.UpdateTeam(generalRobbedNotifyMessageVo.team);
        GeneralData.Ins.UpdateGeneral(generalRobbedNotifyMessageVo.general, true);

        GeneralData.Ins.UpdateTeamFighting(true);

        RecruitData.Ins.UpdateRecruitGeneralInfo(generalRobbedNotifyMessageVo.recruitGeneralInfo);
    }
}

/// <summary>
/// 武将补足实体
/// </summary>
public class GeneralSupplyMessageVo : BaseMessageVo
{
    /// <summary>
    /// 武将类型
    /// </summary>
    [MessageMember(1)]
    public int generalType;
    /// <summary>
    /// 完成所需时间
    /// </summary>
    [MessageMember(2)]
    public int needTime;
    /// <summary>
    /// 期限剩余时间
    /// </summary>
    [MessageMember(3)]
    public int leftTimeLimit;
    /// <summary>
    /// 已过时间
    /// </summary>
    [MessageMember(4)]
    public int passTime;
    /// <summary>
    /// 所需总时间
    /// </summary>
    [MessageMember(5)]
    public int totalNeedTime;
    /// <summary>
    /// 消耗粮草
    /// </summary>
    [MessageMember(6)]
    public int consumeFood;
    /// <summary>
    /// 是否使用元宝
    /// </summary>
    [MessageMember(7)]
    public bool useGold;

    /// <summary>
    /// Has no MessageMember number, so it is not one of the message's numbered fields;
    /// NonSerialized also keeps it out of serializers that honour that attribute.
    /// </summary>
    [NonSerialized]
    public float curLeftTime;

}
/// <summary>
/// 武将补足 3501
/// </summary>
public class GeneralSupplyReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        // The whole message, timing fields included, is handed to
        // GeneralData.UpdateGeneralSupplement; nothing else is updated here.
        GeneralSupplyMessageVo generalSupplyMessageVo = baseMessageVo as GeneralSupplyMessageVo;

        //排序:正在补足的武将优先级最高,先进来的优先级高
        GeneralData.Ins.UpdateGeneralSupplement(generalSupplyMessageVo);
    }
}
/// <summary>
///  3603
/// </summary>
public class GeneralGoldSupplementSendVo : BaseSendVo
{

}
/// <summary>
/// 武将补足返回消息3504
/// </summary>
public class GeneralGoldSupplementMessageVo : BaseMessageVo
{
}
/// <summary>
/// 武将补足 3504
/// </summary>
public class GeneralGoldSupplementReceive : BaseReceive
{
    /// <summary>
    /// The response message has no fields, so receiving it only tells GeneralData that the supply
    /// finished.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralData.Ins.GeneralSupplyComplete();
    }
}
