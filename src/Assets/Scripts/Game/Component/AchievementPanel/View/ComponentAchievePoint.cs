/*
 * Shows one achievement-point reward tier. RefreshView fills in the static config data and must
 * come first, because UpdateProgress returns early while configVo is null. UpdateProgress then
 * sorts the tier, based on the task record, into claimed, claimable or not yet reached. It colors
 * the progress text to match and hands the state to UpdateBtnRewards, which sets the button, the
 * claimed mark and the object name. The claim button calls SendReceiveAchieveReq with 2 and this
 * tier's id.
 */
using UnityEngine;

/// <summary>
/// 成就点数奖励
/// </summary>
public class ComponentAchievePoint : BaseComponentView
{
    public CSprite sp_icon;
    public CLabel lbl_name;
    public CLabel lbl_describe;
    public CLabel lbl_progress;
    public CScrollPanel spl_rewards;
    public CButton btn_getrewards;
    public CLabel lbl_tip;
    public CGameObject go_gotReward;
    public AchievePointConfigVo configVo;

    /// <summary>
    /// Reset to Not at the start of every UpdateProgress, so a Can or Got from a previous record
    /// never carries over.
    /// </summary>
    RewardsGetType curRewardsGetType = RewardsGetType.Not;

    protected override void GetCom()
    {
        sp_icon = panel.GetCom("(Sprite)sp_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_describe = panel.GetCom("(Label)lbl_describe") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        spl_rewards = panel.GetCom("(ScrollPanel)spl_rewards") as CScrollPanel;
        btn_getrewards = panel.GetCom("(Button)btn_getrewards") as CButton;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;

        go_gotReward = panel.GetCom("(GameObject)go_gotReward");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        btn_getrewards.SetClickDelegate(OnBtnGetRewards);
    }

    /// <summary>
    /// 刷新成就一级页面
    /// </summary>
    public void RefreshView(AchievePointConfigVo configVo)
    {
        this.configVo = configVo;
        sp_icon.SetSpriteName(configVo.icon);
        lbl_name.Text = configVo.title;
        lbl_describe.Text = GameUtil.SpliceString(Language.GetTextByLanguageId(628), configVo.require.ToString());

        spl_rewards.ClearItem();
        for (int i = 0; i < configVo.rewardsList.Length; i++)
        {
            spl_rewards.AddItem<ComponentItemView>().ShowItem(configVo.rewardsList[i].id, configVo.rewardsList[i].num, 0.75f);
        }
        spl_rewards.Reposition();
    }

    public void UpdateProgress(TaskMessageVo taskMessageVo = null)
    {
        curRewardsGetType = RewardsGetType.Not;
        if (configVo == null)
        {
            return;
        }
        // A missing task record is shown as zero progress against the requirement.
        if (taskMessageVo == null)
        {
            lbl_progress.Text = Const.GetColorString("0", "fdc500") + Const.GetColorString("/" + configVo.require, "bebeb7");
        }
        else
        {
            // Any positive receiveProgress counts as claimed. This test comes first, so a claimed
            // tier shows Got even when its progress also meets the requirement.
            if (taskMessageVo.receiveProgress > 0)
            { 
                lbl_progress.Text = Const.GetColorString(taskMessageVo.progress + "/" + configVo.require, "bebeb7");
                curRewardsGetType = RewardsGetType.Got;
            }
            else if (taskMessageVo.progress >= configVo.require)
            {
                lbl_progress.Text = Const.GetColorString(taskMessageVo.progress + "/" + configVo.require, "2af00f");
                curRewardsGetType = RewardsGetType.Can;
            }
            else
            {
                lbl_progress.Text = Const.GetColorString(taskMessageVo.progress.ToString(), "fdc500") + "/" + Const.GetColorString(configVo.require.ToString(), "bebeb7");
                curRewardsGetType = RewardsGetType.Not;
            }
        }
        UpdateBtnRewards();
    }

    private void UpdateBtnRewards()
    {
        // The GameObject name is rebuilt from a state digit followed by the id: '1' for Can, '3'
        // for Got and '2' for Not.
        go.name = string.Empty;
        if (curRewardsGetType == RewardsGetType.Can)
        {
            btn_getrewards.SetActive(true);
            btn_getrewards.SetEnable(true);
            lbl_tip.Text = Language.GetTextByLanguageId(16);
            go_gotReward.SetActive(false);
            go.name += "1";
        }
        else if (curRewardsGetType == RewardsGetType.Got)
        {
            btn_getrewards.SetActive(false);
            go_gotReward.SetActive(true);
            go.name += "3";
        }
        else if (curRewardsGetType == RewardsGetType.Not)
        {
            btn_getrewards.SetActive(true);
            // An unreached tier keeps the button visible but disabled. A claimed tier hides the
            // button instead.
            btn_getrewards.SetEnable(false);
            lbl_tip.Text = Language.GetTextByLanguageId(18);
            go_gotReward.SetActive(false);
            go.name += "2";
        }
        // Ids below 10 get a leading '0', so id 7 becomes "07" while id 12 stays "12". A claimable
        // tier with id 7 is therefore named "107".
        go.name += configVo.id < 10 ? 0 + configVo.id.ToString() : configVo.id.ToString();
    }

    private void OnBtnGetRewards(CButton btn)
    {
        AchieveData.Ins.SendReceiveAchieveReq(2, configVo.id);
    }
}
