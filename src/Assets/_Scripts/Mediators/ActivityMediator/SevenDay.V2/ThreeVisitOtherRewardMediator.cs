/*
 * Popup that shows one reward item with a tip, framed by one of three backgrounds chosen by
 * activity type. A caller opens it through OpenWithShowItemMessageVo, which opens the panel, fills
 * the icon and count from the item's config and switches the background. The sure button closes
 * the popup. Init binds the controls, sets fixed texts 1024 and 1025, and starts the same UI
 * effect on all three backgrounds, of which only the chosen one is left visible.
 */
using UnityEngine;

public class ThreeVisitOtherRewardMediator : BaseMediator
{
    private CSprite sp_item_icon;//图标
    private CLabel lbl_item_num;//数量
    private CLabel lbl_tip;//所提示的内容
    private CLabel lbl_get_tip;//获得的提示
    private CButton btn_sure;//确定按钮
    private CSprite sp_peachSworn_bg;
    private CSprite sp_threeVist_bg;
    private CSprite sp_silver_bg;

    private CLabel lbl_sure;
    //构造函数
    public ThreeVisitOtherRewardMediator()
    {
    }

    //这个方法的Override表明了这个panel是在哪个位置
    public override void LoadWin()
    {
        LoadWinPrefab(@"panel/slg/activity/ins_activity/three_visit_grass_house_activity/panel_three_visit_other_reward");
    }

    protected override void GetCom()
    {
        sp_item_icon = panel.GetCom(@"(Sprite)sp_item_icon") as CSprite;
        lbl_item_num = panel.GetCom(@"(Label)lbl_item_num") as CLabel;
        lbl_tip = panel.GetCom(@"(Label)lbl_tip") as CLabel;
        btn_sure = panel.GetCom(@"(Button)btn_sure") as CButton;
        sp_peachSworn_bg = panel.GetCom(@"(Sprite)sp_peachSworn_bg") as CSprite;
        sp_threeVist_bg = panel.GetCom(@"(Sprite)sp_threeVist_bg") as CSprite;
        sp_silver_bg =  panel.GetCom(@"(Sprite)sp_silver_bg") as CSprite;
        lbl_get_tip = panel.GetCom(@"(Label)lbl_get_tip") as CLabel;
        lbl_sure = panel.GetCom(@"(Label)lbl_sure") as CLabel;
    }

    protected override void Init()
    {
        GetCom();

        SetFix(33);
        SetMaskActive(true);

        btn_sure.SetClickDelegate(Close);
        // The effect is attached to every background once here; OpenWithShowItemMessageVo only
        // toggles which background is active.
        Singleton<EffectManager>.Ins.PlayUiEffect(@"zhaomuchenggong_beijing",sp_threeVist_bg.tf, sp_threeVist_bg.GetWidget(), 0, false);
        Singleton<EffectManager>.Ins.PlayUiEffect(@"zhaomuchenggong_beijing",sp_peachSworn_bg.tf, sp_peachSworn_bg.GetWidget(), 0, false);
        Singleton<EffectManager>.Ins.PlayUiEffect(@"zhaomuchenggong_beijing",sp_silver_bg.tf, sp_silver_bg.GetWidget(), 0, false);
        lbl_get_tip.Text = Language.GetTextByLanguageId(1024);
        lbl_sure.Text = Language.GetTextByLanguageId(1025);
    }

    public override void InitFontSettingKorea()
    {
        lbl_item_num.FontSize = 26;
        lbl_get_tip.FontSize = 30;
        lbl_tip.FontSize = 32;
        lbl_sure.FontSize = 30;
    }

    public void OpenWithShowItemMessageVo(ShowItemMessageVo showItemMessageVo,string tip, ActivityType type)
    {
        Open();
        if (showItemMessageVo != null)
        {
            // The config class decides the icon field: gemicon for gems and icon for items. For
            // any other class, or a null message, the icon and count from the previous showing
            // stay.
            BaseConfigVo vo = IdSectionUtil.Ins.GetConfigVo(showItemMessageVo.itemId);
            if (vo is GemConfigVo)
            {
                GemConfigVo configVo = (GemConfigVo)vo;
                sp_item_icon.SetSpriteName(configVo.gemicon);
                lbl_item_num.Text = "X" + showItemMessageVo.itemNum;
            }
            else if (vo is ItemConfigVo)
            {
                ItemConfigVo configVo = (ItemConfigVo)vo;
                sp_item_icon.SetSpriteName(configVo.icon);
                lbl_item_num.Text = "X" + showItemMessageVo.itemNum;
            }
        }

        // The tip is set in every case, even when no item is shown.
        lbl_tip.Text = tip;
        // For the three handled types exactly one background is made active; any other type leaves
        // the backgrounds as they were.
        if (ActivityType.ThreeVisitGrassHouse == type)
        {
            sp_peachSworn_bg.SetActive(false);
            sp_threeVist_bg.SetActive(true);
            sp_silver_bg.SetActive(false);
        }
        else if (ActivityType.PeachSworn == type)
        {
            sp_peachSworn_bg.SetActive(true);
            sp_threeVist_bg.SetActive(false);
            sp_silver_bg.SetActive(false);
        }
        else if (type == ActivityType.SliverTreasury)
        {
            sp_silver_bg.SetActive(true);
            sp_peachSworn_bg.SetActive(false);
            sp_threeVist_bg.SetActive(false);
        }
    }
}
