/// <summary>
/// Shows one task row with a day label taken from the task id, the first reward icon and one
/// button. UpdateItem stores the task, draws the reward and then calls RefreshBtnState, which can
/// also run alone with new server state. BtnClickItem claims the reward once the task is complete
/// and opens RechargeMediator while it is not.
/// </summary>
public class ComponentActivityKeepTopUpItem : BaseComponentView
{
    public CButton btn_item;

    public CLabel lbl_day_index;

    public CLabel lbl_btn_reward;

    public CGameObject go_item_pos;

    private ActTaskVo curActTaskVo;

    public ComponentActivityKeepTopUpItem()
    {
    }

    protected override void GetCom()
    {
        this.btn_item = (this.panel.GetCom("(Button)btn_item") as CButton);
        this.lbl_day_index = (this.panel.GetCom("(Label)lbl_day_index") as CLabel);
        this.lbl_btn_reward = (this.panel.GetCom("(Label)lbl_btn_reward") as CLabel);
        this.go_item_pos = this.panel.GetCom("(GameObject)go_item_pos");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        this.btn_item.SetClickDelegate(new ClickDelegate(this.BtnClickItem));
    }

    public override void InitFontSettingKorea()
    {
        this.lbl_btn_reward.FontSize = 24;
        this.lbl_day_index.FontSize = 19;
    }

    private void BtnClickItem(CButton resource)
    {
        if (this.curActTaskVo != null && this.curActTaskVo.messageVo != null)
        {
            if (this.curActTaskVo.messageVo.receiveProgress == 1f)
            {
                LogUtil.Log_chq("已经领取");
            }
            else if (this.curActTaskVo.messageVo.progress == 1f)
            {
                ActivityData.Ins.SendReceiveAward(this.curActTaskVo.activityId, this.curActTaskVo.taskId);
            }
            else
            {
                MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
            }
        }
    }

    private void BtnClickItemBorder(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(this.curActTaskVo.rewardConfigVo.ids[0]);
    }

    public void UpdateItem(ActTaskVo actTaskVo)
    {
        if (actTaskVo != null)
        {
            this.curActTaskVo = actTaskVo;
            this.lbl_day_index.Text = Language.GetTextByLanguageId(19, new object[]
            {
                actTaskVo.taskId.ToString()
            });
            // Only the first reward id and count are shown, at 0.75 scale.
            this.ShowItem(actTaskVo.rewardConfigVo.ids[0], actTaskVo.rewardConfigVo.nums[0], 0.75f);
            this.RefreshBtnState(actTaskVo.messageVo);
        }
    }

    private void ShowItem(int itemId, int itemNum = 0, float scale = 1f)
    {
        this.go_item_pos.ClearItem();
        ComponentItemView componentItemView = this.go_item_pos.AddItem<ComponentItemView>();
        componentItemView.ShowItem(itemId, itemNum, scale, string.Empty, 0);
        this.go_item_pos.tf.GetComponent<UIPanel>().depth = 25;
        // ShowItem disables the button, so RefreshBtnState must run afterwards to set its real
        // state, as UpdateItem does.
        this.btn_item.SetEnable(false);
    }

    public void RefreshBtnState(TaskMessageVo messageVo)
    {
        if (messageVo != null)
        {
            this.curActTaskVo.messageVo = messageVo;
            if (messageVo.receiveProgress == 1f)
            {
                this.lbl_btn_reward.Text = Language.GetTextByLanguageId(15);
                this.btn_item.SetEnable(false);
            }
            else if (messageVo.progress == 1f)
            {
                this.lbl_btn_reward.Text = Language.GetTextByLanguageId(16);
                this.btn_item.SetEnable(true);
            }
            else
            {
                // An incomplete task keeps the button enabled, and a click on it then opens
                // RechargeMediator.
                this.lbl_btn_reward.Text = Language.GetTextByLanguageId(20);
                this.btn_item.SetEnable(true);
            }
        }
        // This check runs even when messageVo is null and overrides the state set above. If the
        // activity has fewer tasks than this taskId, for example 5 tasks and taskId 7, the label
        // shows text 18 and the button is disabled.
        DBOActVo activity = DBOActivityData.Ins.GetActivity(this.curActTaskVo.activityId);
        if (activity != null)
        {
            int count = activity.tasks.Count;
            if (count < this.curActTaskVo.taskId)
            {
                this.lbl_btn_reward.Text = Language.GetTextByLanguageId(18);
                this.btn_item.SetEnable(false);
            }
        }
    }
}
