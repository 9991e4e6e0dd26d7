/*
 * Popup that lists the first-clear rewards and the repeat rewards of the stage selected in
 * ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo. FirstOpen binds the panel widgets and fixed
 * labels, and lets both the mask and the confirm button close the popup. RefreshUI opens the
 * window, then clears and refills both scroll lists from the stage's InstanceWarConfigVo. When the
 * stage is passed, go_getReward is shown and the first-clear items are drawn in grey.
 */
using System;

public class ThreeKindomsLevelRewardMediator : BaseMediator
{
    private CLabel lbl_city_name_title;
    private CButton btn_sure;
    private CScrollPanel spl_firstReward_items;
    private CScrollPanel spl_repeatReward_items;
    private CGameObject go_getReward;
    private CLabel lbl_sure_txt;
    private CLabel lbl_first_name_title;
    private CLabel lbl_repeat_name_title;

    public ThreeKindomsLevelRewardMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/three_kindoms_war/panel_three_kindoms_level_reward");
    }

    protected override void GetCom()
    {
        this.lbl_city_name_title = panel.GetCom("(Label)lbl_city_name_title") as CLabel;
        this.btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        this.spl_firstReward_items = panel.GetCom("(ScrollPanel)spl_firstReward_items") as CScrollPanel;
        this.spl_repeatReward_items = panel.GetCom("(ScrollPanel)spl_repeatReward_items") as CScrollPanel;
        this.go_getReward = panel.GetCom("(GameObject)go_getReward");
        this.lbl_sure_txt = panel.GetCom("(Label)lbl_sure_txt") as CLabel;
        this.lbl_first_name_title = panel.GetCom("(Label)lbl_first_name_title") as CLabel;
        this.lbl_repeat_name_title = panel.GetCom("(Label)lbl_repeat_name_title") as CLabel;
    }

    protected override void FirstOpen()
    {
        // The widget fields are null until GetCom runs, so binding has to come before any label or
        // click setup.
        GetCom();
        SetFix(56);
        SetMaskActive(true);
        // Tapping outside the popup and pressing confirm both close it through base.Close.
        this.maskView.btn_mask.SetClickDelegate(base.Close);
        this.btn_sure.SetClickDelegate(base.Close);
        this.lbl_city_name_title.Text = Language.GetTextByLanguageId(1105);
        this.lbl_sure_txt.Text = Language.GetTextByLanguageId(1);
        this.lbl_first_name_title.Text = Language.GetTextByLanguageId(1126);
        this.lbl_repeat_name_title.Text = Language.GetTextByLanguageId(1127);
    }

    /// <summary>
    /// Without a selected stage this only opens the window. Otherwise both lists are cleared before
    /// refilling, so repeated calls don't stack items.
    /// </summary>
    public void RefreshUI()
    {
        Open();
        SelectThreeKindomsWarVo selectThreeKindomsWarVo = ThreeKindomsWarData.Ins.curSelectThreeKindomsWarVo;
        if (selectThreeKindomsWarVo != null && selectThreeKindomsWarVo.curThreeKindomsWarVo != null)
        {
            int id = selectThreeKindomsWarVo.curThreeKindomsWarVo.id;
            bool flag = true;
            if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.Pass)
            {
                this.go_getReward.SetActive(true);
            }
            else
            {
                this.go_getReward.SetActive(false);
                flag = false;
            }
            this.spl_firstReward_items.ClearItem();
            this.spl_repeatReward_items.ClearItem();
            InstanceWarConfigVo instanceWarConfigVo = ConfigManager.Ins.Get<InstanceWarConfigVo>(id);
            if (instanceWarConfigVo != null)
            {
                // First-clear items are drawn only when reward ids and counts pair up one to one;
                // otherwise that list stays empty.
                if (instanceWarConfigVo.frewardList.Count == instanceWarConfigVo.fnumberList.Count)
                {
                    for (int i = 0; i < instanceWarConfigVo.frewardList.Count; i++)
                    {
                        ComponentItemView componentItemView = this.spl_firstReward_items.AddItem<ComponentItemView>();
                        componentItemView.ShowItem(instanceWarConfigVo.frewardList[i], instanceWarConfigVo.fnumberList[i], 1f, string.Empty, 0);
                        if (selectThreeKindomsWarVo.curThreeKindomsWarVo.state == ArenaTaskProgressState.Pass)
                        {
                            componentItemView.sp_item_icon.SetSpriteColor(UnityEngine.Color.grey);
                            componentItemView.btn_item_border.SetSpriteColor(UnityEngine.Color.grey);
                            componentItemView.lbl_item_num.Color = UnityEngine.Color.grey;
                        }
                    }
                    this.spl_firstReward_items.Reposition(true);
                }
                if (instanceWarConfigVo.rewardList.Count == instanceWarConfigVo.numberList.Count)
                {
                    // The repeat list shows the probarewardList entries first, each tagged with
                    // language text 185, followed by the rewardList entries.
                    for (int j = 0; j < instanceWarConfigVo.probarewardList.Count; j++)
                    {
                        ComponentItemView componentItemView2 = this.spl_repeatReward_items.AddItem<ComponentItemView>();
                        componentItemView2.ShowItem(instanceWarConfigVo.probarewardList[j], instanceWarConfigVo.probarewardNumberList[j], 1f, Language.GetTextByLanguageId(185), 0);
                    }
                    for (int k = 0; k < instanceWarConfigVo.rewardList.Count; k++)
                    {
                        ComponentItemView componentItemView3 = this.spl_repeatReward_items.AddItem<ComponentItemView>();
                        componentItemView3.ShowItem(instanceWarConfigVo.rewardList[k], instanceWarConfigVo.numberList[k], 1f, string.Empty, 0);
                    }
                    this.spl_repeatReward_items.Reposition(true);
                }
            }
        }
    }
}
