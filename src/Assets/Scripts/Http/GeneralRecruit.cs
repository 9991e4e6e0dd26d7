/*
 * Handles the exchange recruit. The request sends a general type, and the response carries the
 * items drawn per slot, resources, all slot infos and renown data. The receiver stores resources,
 * slot infos and renown first, then walks the drawn items. Entries of type 7 with a general only
 * update the general list, while type 2 entries with a general are also queued for the success
 * popup. The team refresh and popup open happen at most once after the loop, and the recruit panel
 * always plays the draw and refreshes.
 */
using System.Collections.Generic;

//武将招募（兑换）
public class GeneralRecruitSendVo : BaseSendVo
{
    //武将类型
    [MessageMemberAttribute(1)]
    public int type;

    public GeneralRecruitSendVo()
    {
    }
}

public class GeneralRecruitMessageVo : BaseMessageVo
{
    //招募到的物品信息列表
    [MessageMemberAttribute(1)]
    public List<RecruitItemInfoMessageVo> recruitItemInfos = new List<RecruitItemInfoMessageVo>();

    //武将类型
    [MessageMemberAttribute(2)]
    public int type;

    //金银霸气
    [MessageMemberAttribute(3)]
    public ResourceMessageVo resource;

    //求贤卡位信息列表
    [MessageMemberAttribute(4)]
    public List<RecruitGeneralInfoMessageVo> recruitGeneralInfos = new List<RecruitGeneralInfoMessageVo>();

    //求贤声望数据
    [MessageMemberAttribute(5)]
    public RecruitRenownInfoMessageVo recruitRenownInfo;
}

/// <summary>
/// 武将招募_接收
/// </summary>
public class GeneralRecruitReceive : BaseReceive
{
    public GeneralRecruitReceive()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        GeneralRecruitMessageVo generalRecruitMessageVo = baseMessageVo as GeneralRecruitMessageVo;

        //玩家金银霸气数据
        ResourceData.Ins.UpdateResource(generalRecruitMessageVo.resource);
        //更新求贤信息数据
        RecruitData.Ins.UpdateRecruitGeneralInfo(generalRecruitMessageVo.recruitGeneralInfos);
        //求贤声望数据
        RecruitData.Ins.UpdateRecruitRenownInfo(generalRecruitMessageVo.recruitRenownInfo);

        // Set if at least one type 2 draw carries a general, so the popup opens once however many
        // generals were drawn.
        bool bEnterBattle = false;
        foreach (var recruitItemInfo in generalRecruitMessageVo.recruitItemInfos)
        {
            if(recruitItemInfo.itemType == 7 && recruitItemInfo.general != null)
            {
                //武将碎片不需要弹出新武将页面，更新武将数据列表即可;注意武将碎片兑换不弹出次数已达上限弹出
                GeneralData.Ins.UpdateGeneral(recruitItemInfo.general);
            }

            // The popup gets leaderId / 100, the general type. For example, leaderId 1205 queues
            // type 12.
            if (recruitItemInfo.itemType == 2 && recruitItemInfo.general != null)
            {
                //是否进入新武将界面
                bEnterBattle = true;
                //招募到的武将数据列表
                GeneralData.Ins.UpdateGeneral(recruitItemInfo.general);
                //弹出英雄图
                MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(recruitItemInfo.general.leaderId / 100);
            }
        }
        if (bEnterBattle)
        {
            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Refresh();
            //显示新武将界面
            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
        }
        //表现招募动画
        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().ShowRecruitInfo(generalRecruitMessageVo.type, generalRecruitMessageVo.recruitItemInfos);
        MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
    }
}
