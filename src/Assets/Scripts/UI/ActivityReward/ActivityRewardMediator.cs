/// <summary>
/// Shows a pop-up with the rewards of the last reward tier of the activity that ActivityMediator
/// currently has selected. LoadWin loads the prefab. Init binds the widgets, makes a click on the
/// mask close the window and sets the title. Each Open then rebuilds the list from DBOActivityData,
/// with one ComponentActivityRewardItem for each reward id and count pair.
/// </summary>
public class ActivityRewardMediator : BaseMediator
{
    private CScrollPanel spl_accumulate_items;
    private CLabel lbl_title;

    public ActivityRewardMediator()
    {
    }

    public override void LoadWin()
    {
        this.LoadWinPrefab("panel/slg/activity/dbo_activity/panel_activity_reward");
    }

    protected override void GetCom()
    {
        this.spl_accumulate_items = this.panel.GetCom("(ScrollPanel)spl_accumulate_items") as CScrollPanel;
        this.lbl_title = this.panel.GetCom("(Label)lbl_title") as CLabel;
    }

    protected override void Init()
    {
        this.GetCom();
        this.SetFix(26);
        this.maskView.btn_mask.SetClickDelegate(new ClickDelegate(this.Close));
        this.lbl_title.Text = Language.GetTextByLanguageId(1009);
    }

    public override void InitFontSettingKorea()
    {
        this.lbl_title.FontSize = 28;
    }

    public override void Open()
    {
        base.Open();
        this.RefreshItemListShow();
    }

    private void RefreshItemListShow()
    {
        int curActivityID = MediatorManager.Ins.GetBaseMediator<ActivityMediator>().CurActivityID;
        DBOActVo activity = DBOActivityData.Ins.GetActivity(curActivityID);
        if (activity == null || activity.messageVo == null || activity.messageVo.rewardConfigs == null)
        {
            return;
        }
        int count = activity.messageVo.rewardConfigs.Count;
        if (count <= 0)
        {
            return;
        }
        // Only the last entry of rewardConfigs is shown; with three tiers, index 2 is used.
        int[] ids = activity.messageVo.rewardConfigs[count - 1].ids;
        int[] nums = activity.messageVo.rewardConfigs[count - 1].nums;
        // ids and nums are paired by index, so if either is empty or their lengths differ, the
        // return happens before ClearItem and the previous list stays on screen.
        if (ids.Length <= 0 || nums.Length <= 0 || ids.Length != nums.Length)
        {
            return;
        }
        this.spl_accumulate_items.ClearItem();
        for (int i = 0; i < ids.Length; i++)
        {
            ComponentActivityRewardItem componentActivityRewardItem = this.spl_accumulate_items.AddItem<ComponentActivityRewardItem>();
            componentActivityRewardItem.ShowItem(ids[i], nums[i], 1f);
        }
        this.spl_accumulate_items.Reposition(true);
    }
}
