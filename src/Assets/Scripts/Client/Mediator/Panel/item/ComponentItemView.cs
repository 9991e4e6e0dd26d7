/*
 * A reusable item slot. ShowItem resolves an id through IdSectionUtil to one of six config kinds
 * and draws the rarity border, icon, count and optional description. The six kinds are item, gem,
 * equip, leader, flag and grain printing. A click uses the config kept from the last ShowItem call
 * to open that kind's detail window. The last shown id and count are exposed through
 * GetCurItemMessageVo.
 */
using UnityEngine;

public class ComponentItemView : BaseComponentView {

    public CButton btn_item_border;
    public CSprite sp_item_icon;

    public CSprite sp_leader_icon;

    public CLabel lbl_item_num;
    public CLabel lbl_item_desc;

    public CSprite sp_discount;
    public CLabel lbl_discount;
    public CGameObject go_effect_pos;
    /// <summary>
    /// This is the required amount. When it is 0, SetItemNumShow shows a plain count instead of
    /// owned/required.
    /// </summary>
    public int consumeNumber;
    private ShowItemMessageVo curItemMessageVo;
    /// <summary>
    /// Set only by ShowItem. Until then it is null and clicks do nothing.
    /// </summary>
    private BaseConfigVo baseConfigVo;

    protected override void GetCom()
    {
        btn_item_border = panel.GetCom("(Button)btn_item_border") as CButton;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        lbl_item_num = panel.GetCom("(Label)lbl_item_num") as CLabel;
        lbl_item_desc = panel.GetCom("(Label)lbl_item_desc") as CLabel;
        sp_leader_icon = panel.GetCom("(Sprite)sp_leader_icon") as CSprite;
        sp_discount = panel.GetCom("(Sprite)sp_discount") as CSprite;
        lbl_discount = panel.GetCom("(Label)lbl_discount") as CLabel;
        go_effect_pos = panel.GetCom("(GameObject)go_effect_pos");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_item_border.SetClickDelegate(BtnClickItem);
        // The effect sits under go_effect_pos, so ControlEffectUIShow turns it on and off by
        // toggling that object.
        Singleton<EffectManager>.Ins.PlayUiEffect("qiandao", go_effect_pos.tf, sp_item_icon.GetWidget(), 0f, true);
    }

    public override void InitFontSettingKorea()
    {
        // Fixed sizes for Korean text.
        lbl_discount.FontSize = 12;
        lbl_item_num.FontSize = 18;
        lbl_item_desc.FontSize = 14;
    }

    private void BtnClickItem(CButton resource)
    {
        // A config of any kind other than the six listed does nothing on click.
        if (baseConfigVo != null)
        {
            if (baseConfigVo is GemConfigVo)
            {
                MediatorManager.Ins.GetBaseMediator<GemInfoMediator>().OpenUI(baseConfigVo.id);
            }
            else if (baseConfigVo is ItemConfigVo)
            {
                MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(baseConfigVo.id);
            }
            else if (baseConfigVo is EquipConfigVo)
            {
                var itemVo = baseConfigVo as EquipConfigVo;
                MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(itemVo);
            }
            else if (baseConfigVo is LeaderConfigVo)
            {
                var itemVo = baseConfigVo as LeaderConfigVo;
                MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro(itemVo, false);
            }
            else if (baseConfigVo is FlagConfigVo)
            {
                FlagConfigVo item = baseConfigVo as FlagConfigVo;
                MediatorManager.Ins.GetBaseMediator<FlagInfoMediator>().ShowUI(item.id);
            }
            else if (baseConfigVo is GrainPrintingConfigVo)
            {
                GrainPrintingConfigVo item = baseConfigVo as GrainPrintingConfigVo;
                LogUtil.Log_lj("需要一个详情界面");
                MediatorManager.Ins.GetBaseMediator<GrainPrintInfoMediator>().OpenUI(item.id);
            }
        }
    }

    public void ShowItem(int itemId, int itemNum = 0, float scale = 1, string desc = "",int consumeNum = 0)
    {

        consumeNumber = consumeNum;
        curItemMessageVo = new ShowItemMessageVo();
        curItemMessageVo.itemId = itemId;
        curItemMessageVo.itemNum = itemNum;
        // Sets the icon's parent to an absolute scale, so passing 1 restores the normal size after
        // a scaled call.
        sp_item_icon.tf.parent.localScale = Vector3.one * scale;
        // If the id resolves to none of the six kinds, the border, icon and count keep the
        // previous item's values. Only the description is still updated.
        baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
        if (baseConfigVo is ItemConfigVo)
        {
            var itemVo = baseConfigVo as ItemConfigVo;
            // The border sprite name ends in the rarity's enum value. For example, value 3 gives
            // "border_ty_0001_03".
            btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemVo.eItemRare);
            sp_item_icon.SetSpriteName(itemVo.icon);
            sp_item_icon.SetActive(true);
            sp_leader_icon.SetActive(false);
            // This exact id and count pair shows language text 22 instead of a number.
            if (itemId == 1000003 && itemNum == 999999)
            {
                lbl_item_num.Text = Language.GetTextByLanguageId(22);
            }
            else
            {
                SetItemNumShow(itemId, consumeNum, itemNum);
            }
        }
        else if (baseConfigVo is GemConfigVo)
        {
            var itemVo = baseConfigVo as GemConfigVo;
            btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemVo.eGemRare);
            sp_item_icon.SetSpriteName(itemVo.gemicon);
            sp_item_icon.SetActive(true);
            sp_leader_icon.SetActive(false);
            SetItemNumShow(itemId, consumeNum, itemNum);
        }
        else if (baseConfigVo is EquipConfigVo)
        {
            var itemVo = baseConfigVo as EquipConfigVo;
            btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemVo.eEquipRare);
            sp_item_icon.SetSpriteName(itemVo.icon);
            sp_item_icon.SetActive(true);
            sp_leader_icon.SetActive(false);
            SetItemNumShow(itemId, consumeNum, itemNum);
        }
        else if (baseConfigVo is LeaderConfigVo)
        {
            var itemVo = baseConfigVo as LeaderConfigVo;
            btn_item_border.SetSpriteName("border_ty_0001_0" + (int)itemVo.eGeneralRare);
            // Leaders use a separate head sprite, so the normal icon is hidden.
            sp_item_icon.SetActive(false);
            sp_leader_icon.SetActive(true);
            sp_leader_icon.SetSpriteName("touxiang_" + itemVo.headsculpture);
            SetItemNumShow(itemId, consumeNum, itemNum);
        }
        else if (baseConfigVo is FlagConfigVo)
        {
            FlagConfigVo item = baseConfigVo as FlagConfigVo;
            btn_item_border.SetSpriteName("border_ty_0001_0" + item.quality);
            sp_item_icon.SetSpriteName(item.GetFlagResName("_self"));
            sp_item_icon.SetActive(true);
            sp_leader_icon.SetActive(false);
            SetItemNumShow(itemId, consumeNum, itemNum);
        }
        else if (baseConfigVo is GrainPrintingConfigVo)
        {
            GrainPrintingConfigVo item = baseConfigVo as GrainPrintingConfigVo;
            btn_item_border.SetSpriteName("border_ty_0001_0" + item.wenyinquality);
            sp_item_icon.SetSpriteName(item.wenyinicon);
            sp_item_icon.SetActive(true);
            sp_leader_icon.SetActive(false);
            SetItemNumShow(itemId, consumeNum, itemNum);
        }
        // A null or empty description hides the label.
        if (!string.IsNullOrEmpty(desc))
        {
            lbl_item_desc.SetActive(true);
            lbl_item_desc.Text = desc;
        }
        else
        {
            lbl_item_desc.SetActive(false);
        }
    }

   
    /// <summary>
    /// If consumeNum is 0, or the id is 1000002, this shows the plain count and hides the label
    /// when the count is 0. Otherwise it shows owned/required, with owned coloured green when it
    /// covers the requirement and red when it does not. For example, 5 and 3 give a green "5" and a
    /// white "/3", while 2 and 3 give a red "2". The owned/required branches do not change the
    /// label's active state.
    /// </summary>
    private void SetItemNumShow(int itemId, int consumeNum, int itemNum)
    {
        if(consumeNum == 0 || itemId == 1000002)
        {
            if (itemNum == 0)
            {
                lbl_item_num.SetActive(false);
            }
            else
            {
                lbl_item_num.SetActive(true);

                lbl_item_num.Text = Language.GetBigValueString(itemNum);
            }
        }
        else if (itemNum >= consumeNum)
        {
            lbl_item_num.Text = Const.GetColorString(Language.GetBigValueString(itemNum), Const.greenTextColor)
                + Const.GetColorString("/" + Language.GetBigValueString(consumeNum), Const.whiteTextColor);
        }
        else
        {
            lbl_item_num.Text = Const.GetColorString(Language.GetBigValueString(itemNum), Const.redTextColor)
                + Const.GetColorString("/" + Language.GetBigValueString(consumeNum), Const.whiteTextColor);
        }
    }

    public ShowItemMessageVo GetCurItemMessageVo()
    {
        return curItemMessageVo;
    }
    
    //折扣的显示
    public void RefreshDiscount(string str)
    {
        sp_discount.SetActive(true);
        lbl_discount.Text = str;
    }
    public void ControlEffectUIShow(bool isShow)
    {
        go_effect_pos.SetActive(isShow);
    }
}
