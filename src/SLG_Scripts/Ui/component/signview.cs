/*
 * Shows one sign-in day: its title, a VIP tip, the day's reward icons, and one extra reward taken
 * from the activity's param1 and param2 at position taskId - 1. The claim button's label, enabled
 * state and height depend on the task's receiveProgress and progress and on the player's VIP
 * level. The button sends a receive-award request for the entry last passed to RefreshItem.
 */
using UnityEngine;

public class ComponentSignView : BaseComponentView
{

    public CLabel lbl_task_name;
    public CButton btn_task_state;
    public CLabel lbl_btn_name;
    public CScrollPanel spl_coin_items;

    CGameObject go_reward_pos;
    public CLabel lbl_vip_tip;

    //签到活动
    private ActTaskVo curSignVo;

    protected override void GetCom()
    {
        lbl_task_name = panel.GetCom("(Label)lbl_task_name") as CLabel;
        btn_task_state = panel.GetCom("(Button)btn_task_state") as CButton;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
        spl_coin_items = panel.GetCom("(ScrollPanel)spl_coin_items") as CScrollPanel;
        go_reward_pos = panel.GetCom("(GameObject)go_reward_pos");
        lbl_vip_tip = panel.GetCom("(Label)lbl_vip_tip") as CLabel;
    }

    public override void InitFontSettingKorea()
    {
        lbl_task_name.FontSize = 18;
        lbl_vip_tip.FontSize = 14;
        lbl_btn_name.FontSize = 20;
    }

    /// <summary>
    /// Uses the stored entry, so a click before any successful RefreshItem sends nothing.
    /// </summary>
    private void BtnClickGetReward(CButton resource)
    {
        if (curSignVo != null && curSignVo.messageVo != null)
            ActivityData.Ins.SendReceiveAward(curSignVo.activityId, curSignVo.messageVo.taskId);
    }

    public void RefreshItem(ActTaskVo signVo)
    {
        // Returns before changing anything, leaving the previous display, when the entry or its
        // reward config is null.
        if (signVo == null || signVo.rewardConfigVo == null)
            return;
        this.curSignVo = signVo;

        // The click delegate is set again on every refresh.
        btn_task_state.SetClickDelegate(BtnClickGetReward);

        lbl_task_name.Text = Language.GetTextByLanguageId(19, signVo.taskId.ToString());
        //是否vip领取
        int vipLevel = GameUtil.IntParse(signVo.rewardConfigVo.requirement);
        // The requirement field holds the VIP level for the bonus claim; "3" gives a tip of "VIP3"
        // followed by text 11.
        lbl_vip_tip.Text = "VIP" + vipLevel + Language.GetTextByLanguageId(11);

        // Branches on receiveProgress 0, 1 and 2, and any other value leaves the button and tip as
        // they were. A progress value other than 1 disables the button.
        if (signVo.messageVo.receiveProgress == 0)
        {
            if (signVo.messageVo.progress == 1)
            {

                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                // With no current role, the button is left unchanged.
                if (roleMessageVo != null)
                {

                    //是否VIP奖励
                    if (roleMessageVo.vipLevel >= vipLevel)
                    {
                        // While the VIP tip shows, the button moves down to y -12 to make room;
                        // without the tip it sits at y 0.
                        lbl_btn_name.Text = "VIP" + Language.GetTextByLanguageId(16);
                        btn_task_state.SetEnable(true);
                        this.lbl_vip_tip.SetActive(true);
                        btn_task_state.Position = new Vector2(322f, -12f);
                    }
                    else
                    {
                        lbl_btn_name.Text = Language.GetTextByLanguageId(16);
                        btn_task_state.SetEnable(true);
                        this.lbl_vip_tip.SetActive(false);
                        btn_task_state.Position = new Vector2(322f, 0f);
                    }
                }
            }
            else
            {
                lbl_btn_name.Text = Language.GetTextByLanguageId(18);
                btn_task_state.SetEnable(false);
                this.lbl_vip_tip.SetActive(false);
                btn_task_state.Position = new Vector2(322f, 0f);
            }
        }
        else if (signVo.messageVo.receiveProgress == 1)
        {
            if (signVo.messageVo.progress == 1)
            {
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null)
                {
                    // At receiveProgress 1 the label is always the VIP variant, and the button is
                    // enabled only when the player's VIP level reaches the requirement; for
                    // example, level 2 against a requirement of 3 stays disabled.
                    if (roleMessageVo.vipLevel >= vipLevel)
                    {
                        lbl_btn_name.Text = "VIP" + Language.GetTextByLanguageId(16);
                        btn_task_state.SetEnable(true);
                    }
                    else
                    {
                        lbl_btn_name.Text = "VIP" + Language.GetTextByLanguageId(16);
                        btn_task_state.SetEnable(false);
                    }
                    this.lbl_vip_tip.SetActive(true);
                    btn_task_state.Position = new Vector2(322f, -12f);
                }
            }
            else
            {
                lbl_btn_name.Text = Language.GetTextByLanguageId(18);
                btn_task_state.SetEnable(false);
                this.lbl_vip_tip.SetActive(false);
                btn_task_state.Position = new Vector2(322f, 0f);
            }
        }
        else if (signVo.messageVo.receiveProgress == 2)
        {
            lbl_btn_name.Text = Language.GetTextByLanguageId(15);
            btn_task_state.SetEnable(false);
            this.lbl_vip_tip.SetActive(false);
            btn_task_state.Position = new Vector2(322f, 0f);
        }
        // Reward icons come from the parallel ids and nums arrays, so nums must have at least as
        // many entries as ids. Each icon is scaled to 0.68.
        spl_coin_items.ClearItem();
        if (signVo.rewardConfigVo != null)
        {
            for (int j = 0; j < signVo.rewardConfigVo.ids.Length; j++)
            {
                ComponentItemView componentItem = spl_coin_items.AddItem<ComponentItemView>();
                componentItem.ShowItem(signVo.rewardConfigVo.ids[j], signVo.rewardConfigVo.nums[j]);
                componentItem.panel.go.transform.localScale = Vector3.one * 0.68f;
            }
            spl_coin_items.Reposition(true);
        }

        // The extra reward uses the activity's ';'-separated param1 ids and param2 counts at index
        // taskId - 1. Task 3 reads entry 2 and needs both arrays to be longer than 2; otherwise no
        // item is added.
        go_reward_pos.ClearItem();
        DBOActVo sevenHappyActVo = DBOActivityData.Ins.GetActivity(signVo.activityId);
        if (sevenHappyActVo != null && sevenHappyActVo.messageVo != null)
        {
            string[] rewardIDs = sevenHappyActVo.messageVo.param1.Split(';');
            string[] rewardNums = sevenHappyActVo.messageVo.param2.Split(';');
            if (rewardIDs.Length > signVo.taskId - 1 && rewardNums.Length > signVo.taskId - 1)
            {
                int goods_id = GameUtil.IntParse(rewardIDs[signVo.taskId - 1]);
                int goods_num = GameUtil.IntParse(rewardNums[signVo.taskId - 1]);
                ComponentItemView componentItem = go_reward_pos.AddItem<ComponentItemView>();
                componentItem.ShowItem(goods_id, goods_num, 0.68f);
            }
        }
    }
}
