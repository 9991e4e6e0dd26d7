//武将铜钱招募
public class GeneralCoinRecruitSendVo : BaseSendVo
{
    //leaderId
    [MessageMemberAttribute(1)]
    public int leaderId;

    public GeneralCoinRecruitSendVo()
    {
    }
}

public class GeneralCoinRecruitMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public ResourceMessageVo resource;
    [MessageMemberAttribute(2)]
    public RecruitGeneralInfoMessageVo recruitGeneralInfo;
    [MessageMemberAttribute(3)]
    public GeneralMessageVo general;
}

public class GeneralCoinRecruitReceive : BaseReceive
{
    public GeneralCoinRecruitReceive()
    {
    }

    /// <summary>
    /// Plays the recruit sound, then stores the new resources and slot info before any mediator
    /// call, so the views refreshed below read the updated values.
    /// </summary>
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        SoundManager.Ins.sePlayer.PlaySE("ui_zhaomutouzi");

        GeneralCoinRecruitMessageVo generalCoinRecruitMessageVo = baseMessageVo as GeneralCoinRecruitMessageVo;

        ResourceData.Ins.UpdateResource(generalCoinRecruitMessageVo.resource);
        RecruitData.Ins.UpdateRecruitGeneralInfo(generalCoinRecruitMessageVo.recruitGeneralInfo);

        // A non-null general means the coin recruit produced a general: it is stored, queued for
        // the success popup, the popup opens and both panels refresh. Otherwise only the slot info
        // goes to the recruit panel's coin animation.
        if (generalCoinRecruitMessageVo.general != null)
        {
            GeneralData.Ins.UpdateGeneral(generalCoinRecruitMessageVo.general);
            //界面背景动画显示                                                                              
            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().Refresh();
            //弹出英雄图
            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().EnqueueNewGeneral(generalCoinRecruitMessageVo.general.type);
            //新武将上阵界面
            MediatorManager.Ins.GetBaseMediator<RecruitSuccessMediator>().Open();
            // The recruit panel refreshes last, after the popup has been opened.
            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Refresh();
        }
        else
        {
            //铜钱招募表现
            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().CoinRecruit(generalCoinRecruitMessageVo.recruitGeneralInfo);
        }
    }
}
