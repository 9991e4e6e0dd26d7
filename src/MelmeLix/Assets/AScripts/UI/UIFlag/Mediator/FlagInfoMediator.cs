/*
 * Shows an info panel for one flag config. Init binds the prefab's labels and sprites, makes a
 * mask click close the panel, and fills the fixed captions from language text. ShowUI opens the
 * panel and, when the config row exists, writes the name, state and level, attack, defence and hp,
 * description, quality border and icon. With no row, the panel opens still showing its previous
 * contents.
 */
using UnityEngine;

public class FlagInfoMediator : BaseMediator
{
    private CLabel lbl_item_name;
    private CLabel lbl_item_state;
    private CSprite sp_curAttact_icon;
    private CLabel lbl_curAttact_num;
    private CSprite sp_curDef_icon;
    private CLabel lbl_curDef_num;
    private CSprite sp_curHp_icon;
    private CLabel lbl_curHp_num;
    private CLabel lbl_attribute_special_tip;
    private CSprite sp_item_border;
    private CSprite sp_item_icon;
    private CLabel lbl_attribute_tip;
    private CLabel lbl_curAttact;
    private CLabel lbl_curDef;
    private CLabel lbl_curHp;
    private CLabel lbl_attribute_special;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/flag/panel_flag_info");
    }

    protected override void GetCom()
    {
        lbl_item_name = panel.GetCom("(Label)lbl_item_name") as CLabel;
        lbl_item_state = panel.GetCom("(Label)lbl_item_state") as CLabel;
        sp_curAttact_icon = panel.GetCom("(Sprite)sp_curAttact_icon") as CSprite;
        lbl_curAttact_num = panel.GetCom("(Label)lbl_curAttact_num") as CLabel;
        sp_curDef_icon = panel.GetCom("(Sprite)sp_curDef_icon") as CSprite;
        lbl_curDef_num = panel.GetCom("(Label)lbl_curDef_num") as CLabel;
        sp_curHp_icon = panel.GetCom("(Sprite)sp_curHp_icon") as CSprite;
        lbl_curHp_num = panel.GetCom("(Label)lbl_curHp_num") as CLabel;
        lbl_attribute_special_tip = panel.GetCom("(Label)lbl_attribute_special_tip") as CLabel;
        sp_item_border = panel.GetCom("(Sprite)sp_item_border") as CSprite;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        lbl_attribute_tip = panel.GetCom("(Label)lbl_attribute_tip") as CLabel;
        lbl_curAttact = panel.GetCom("(Label)lbl_curAttact") as CLabel;
        lbl_curDef = panel.GetCom("(Label)lbl_curDef") as CLabel;
        lbl_curHp = panel.GetCom("(Label)lbl_curHp") as CLabel;
        lbl_attribute_special = panel.GetCom("(Label)lbl_attribute_special") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)UIType.FlagInfoMediator);
        SetMaskActive(true);
        maskView.btn_mask.SetClickDelegate(Close);
        InitDefaultLabel();
    }

    protected override void FirstOpen()
    {
    }


    //赋初始值
    private void InitDefaultLabel()
    {
        // The captions never change, so they are set once in Init rather than on every ShowUI.
        string plus = "+";
        lbl_attribute_tip.Text = Language.GetTextByLanguageId(1544);
        lbl_curAttact.Text = Language.GetTextByLanguageId(1515) + plus;
        lbl_curDef.Text = Language.GetTextByLanguageId(1516) + plus;
        lbl_curHp.Text = Language.GetTextByLanguageId(1517) + plus;
        lbl_attribute_special.Text = Language.GetTextByLanguageId(1543);
    }

    public void ShowUI(int flagConfigId)
    {
        Open();
        FlagConfigVo configVo = ConfigManager.Ins.Get<FlagConfigVo>(flagConfigId);
        if (configVo != null)
        {
            lbl_item_name.Text = configVo.name;
            // Both values come from splitting the config id's digits, e.g. 7010305 gives state 3
            // and level 5.
            int stateId = FlagData.Ins.GetStateByFlagConfigId(flagConfigId);
            int curLevel = FlagData.Ins.GetLevelByFlagConfigId(flagConfigId);
            // ui_type 1 shows state and level, with the state converted by NumChangeToChinese;
            // other types show only the level followed by text 97.
            if (configVo.ui_type == 1)
            {
                lbl_item_state.Text = Language.GetTextByLanguageId(96, Language.NumChangeToChinese(stateId.ToString()), curLevel);
            }
            else
            {
                lbl_item_state.Text = curLevel + Language.GetTextByLanguageId(97);
            }
            lbl_curAttact_num.Text = configVo.atk.ToString();
            lbl_curDef_num.Text = configVo.def.ToString();
            lbl_curHp_num.Text = configVo.hp.ToString();
            lbl_attribute_special_tip.Text = configVo.desc;
            // The quality is appended to a fixed prefix, e.g. quality 4 gives border_ty_0001_04.
            sp_item_border.SetSpriteName("border_ty_0001_0" + configVo.quality);
            // Uses the same _self resource name as the gain popup's model.
            sp_item_icon.SetSpriteName(configVo.GetFlagResName("_self"));
        }
    }
}
