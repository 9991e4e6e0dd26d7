/*
 * Renders one flag entry in a flag list: UpdateUI reads a FlagVo from FlagData to set the icon,
 * name, locked look and red point, and a click forwards the stored flag id to
 * FlagMediator.UpdateSelectFlagUI. The red point rule depends on configVo.ui_type: type 1 asks
 * FlagData whether consumables suffice, type 2 hides it, and otherwise it shows once experience
 * reaches Streng_up. UpdateTabRedPointShow applies the same rule to another view passed in.
 */
using UnityEngine;

public class ComponentFlagView : BaseComponentView
{

    public CSprite sp_selcet_icon;//是否选中背景
    public CSprite sp_flag_icon; //军旗的图标 
    public CLabel lbl_name; //军旗的名称
    public CGameObject go_unOpen; //未开启

    public CButton btn_item_border;//点击旗子
    public CSprite go_red_point; //红点

    /// <summary>
    /// Set by UpdateUI and read by the click handler, so UpdateUI must run before the item is
    /// clicked.
    /// </summary>
    public int curFlagId;
    protected override void GetCom()
    {
        sp_selcet_icon = panel.GetCom("(Sprite)sp_selcet_icon") as CSprite;
        sp_flag_icon = panel.GetCom("(Sprite)sp_flag_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        go_unOpen = panel.GetCom("(GameObject)go_unOpen");
        btn_item_border = panel.GetCom("(Button)btn_item_border") as CButton;
        go_red_point = panel.GetCom("(Sprite)go_red_point") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_item_border.SetClickDelegate(BtnClickItem);
    }

    private void BtnClickItem(CButton resource)
    {
      MediatorManager.Ins.GetBaseMediator<FlagMediator>().UpdateSelectFlagUI(curFlagId);
    }

    public void UpdateUI(int flagId)
    {
        curFlagId = flagId;
        FlagVo flagVo = FlagData.Ins.GetFlagVo(flagId);
        // Any missing part of the FlagVo leaves the whole view unchanged; for a closed flag the
        // red point is not touched here.
        if (flagVo != null && flagVo.messageVo != null && flagVo.configVo != null)
        {
            sp_flag_icon.SetSpriteName(flagVo.configVo.icon);
            // 未开启
            RefreshActiveStateUI(!flagVo.messageVo.isOpen);
            // 军旗名字
            lbl_name.Text = flagVo.configVo.name;
            // 是否开启
            if (flagVo.messageVo.isOpen)
            {
                if (flagVo.configVo.ui_type == 1)
                {
                    RefreshRedPointShow(FlagData.Ins.JudgeIsEnoughConsume());
                }
                else if (flagVo.configVo.ui_type == 2)
                {
                    RefreshRedPointShow(false);
                }
                else
                {
                    // The dot shows when current plus accumulated experience reaches the
                    // threshold; for example, levelexp 40 + accumulateNum 20 = 60 against
                    // Streng_up 50 shows it. This branch also covers any ui_type beyond 2.
                    if (flagVo.messageVo.levelexp + flagVo.accumulateNum >= flagVo.configVo.Streng_up)
                    {
                        RefreshRedPointShow(true);
                    }
                    else
                    {
                        RefreshRedPointShow(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刷新 旗子激活 状态的Ui
    /// </summary>
    /// <param name="isShow">是否显示未开启状态</param>
    public void RefreshActiveStateUI(bool isShow)
    {
        go_unOpen.SetActive(isShow);
        // Locked flags get a grey icon and a white name; unlocked ones get a white, untinted icon
        // and a yellow name.
        if (isShow)
        {
            sp_flag_icon.SetSpriteColor(Color.grey);
            RefreshNameColor(Const.whiteTextColor);
        }
        else
        {
            sp_flag_icon.SetSpriteColor(Color.white);
            RefreshNameColor(Const.yellowTextColor);
        }
    }
    
    /// <summary>
    /// 控制选中的icon是否显示
    /// </summary>
    public void ControlSelectShow(bool isShow)
    {
        sp_selcet_icon.SetActive(isShow);
    }

    /// <summary>
    /// 刷新 红点
    /// </summary>
    public void RefreshRedPointShow(bool isShow)
    {
        go_red_point.SetActive(isShow);
    }

    /// <summary>
    /// 刷新 名称 颜色
    /// </summary>
    public void RefreshNameColor(Color color)
    {
        lbl_name.SetColor(color);
    }

    /// <summary>
    /// Writes to flagView rather than this instance, so it can refresh any item's red point; unlike
    /// UpdateUI, it hides the dot for closed flags and only applies the experience rule to ui_type
    /// 3.
    /// </summary>
    public  void UpdateTabRedPointShow(int flagId,ComponentFlagView flagView)
    {
        FlagVo flagVo = FlagData.Ins.GetFlagVo(flagId);
        if (flagVo != null && flagVo.messageVo != null && flagVo.configVo != null)
        {
            // 是否开启
            if (flagVo.messageVo.isOpen)
            {
                if (flagVo.configVo.ui_type == 1)
                {
                    flagView.RefreshRedPointShow(FlagData.Ins.JudgeIsEnoughConsume());
                }
                else if (flagVo.configVo.ui_type == 2)
                {
                    flagView.RefreshRedPointShow(false);
                }
                else if (flagVo.configVo.ui_type == 3)
                {
                    if (flagVo.messageVo.levelexp + flagVo.accumulateNum >= flagVo.configVo.Streng_up)
                    {
                        flagView.RefreshRedPointShow(true);
                    }
                    else
                    {
                        flagView.RefreshRedPointShow(false);
                    }
                }
                else
                {
                    // An unknown ui_type is logged and leaves the red point as it was.
                    LogUtil.LogError_sys("没有该军旗的ui类型", false);
                }
            }
            else
            {
                flagView.RefreshRedPointShow(false);
            }
        }
    }
}
