//武将道具招募
public class GeneralGiftRecruitSendVo : BaseSendVo
{
    //leaderId
    [MessageMemberAttribute(1)]
    public int leaderId;

    public GeneralGiftRecruitSendVo()
    {
    }
}

/// <summary>
/// Member numbers differ from the coin response. Here general is 1 and resource is 2, and
/// critMultiple is added as 4.
/// </summary>
public class GeneralGiftRecruitMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public GeneralMessageVo general;
    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;
    [MessageMemberAttribute(3)]
    public RecruitGeneralInfoMessageVo recruitGeneralInfo;
    [MessageMemberAttribute(4)]
    public int critMultiple;
}

public class GeneralGiftRecruitReceive : BaseReceive
{
    public GeneralGiftRecruitReceive()
    {
    }

    /// <summary>
    /// Resources and slot info are stored before any view work, so the mediators called below see
    /// the new values.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SoundManager.Ins.sePlayer.PlaySE("ui_zhaomutouzi");

        GeneralGiftRecruitMessageVo generalGiftRecruitMessageVo = baseMessageVo as GeneralGiftRecruitMessageVo;

        ResourceData.Ins.UpdateResource(generalGiftRecruitMessageVo.resource);
        RecruitData.Ins.UpdateRecruitGeneralInfo(generalGiftRecruitMessageVo.recruitGeneralInfo);
        

        // If a general came back, it gets the same store, queue, open and refresh sequence as the
        // coin recruit. Otherwise the slot info and critMultiple go to the recruit panel's gift
        // animation, and critMultiple is used only on that branch.
        if (generalGiftRecruitMessageVo.general != null)
        {
            GeneralData.Ins.UpdateGeneral(generalGiftRecruitMessageVo.general);
            //界面背景动画显示
            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Refresh();
            //弹出英雄图
            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(generalGiftRecruitMessageVo.general.type);
            //新武将上阵界面
            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
        }
        else
        {
            //道具招募表现
            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().GiftRecruit(generalGiftRecruitMessageVo.recruitGeneralInfo, generalGiftRecruitMessageVo.critMultiple);
        }
    }
}
