/*
 * Shows the detail panel for the bag entry picked in the bag view and handles its use button.
 * RefreshSelectItemDetail toggles the panel against an empty placeholder, stores the selected id
 * and looks the entry up in BagData.Ins.dic_bagItems by bag type and id. It then fills icon,
 * border, name, description and count through GemDetail or ItemDetail, and sets the use button
 * with SetBtnUseState. BtnClickUse reads the same dictionary with the curBagItemType field and
 * curSelectBagItemID. Depending on the entry's top type and sub type, it routes to another window,
 * a tip or an open-box request.
 */
using UnityEngine;

public class ComponentSelectItemDetails : BaseComponentView
{
    public CSprite sp_item_icon;
    public CLabel lbl_item_num;
    public CLabel lbl_item_name;
    public CLabel lbl_item_tip;
    public CButton btn_use;
    public CSprite sp_item_border;
    public CLabel lbl_item_numTip;
    public CLabel lbl_btn_use;
    /// <summary>
    /// Bag type used by SetBtnUseState and BtnClickUse for their lookups; the parameter of the same
    /// name in RefreshSelectItemDetail is separate from this field.
    /// </summary>
    public BagItemType curBagItemType;
    /// <summary>
    /// Id of the shown entry, set by RefreshSelectItemDetail; -1 means nothing is selected.
    /// </summary>
    public int curSelectBagItemID;

    public ComponentSelectItemDetails()
    {
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Fixed texts for the count caption and the use button label are set once at init.
        InitDefaultLabel();
    }


    protected override void GetCom()
    {
        this.sp_item_border = this.panel.GetCom("(Sprite)sp_item_border") as CSprite;
        this.btn_use = this.panel.GetCom("(Button)btn_use") as CButton;
        this.sp_item_icon = this.panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        this.lbl_item_num = this.panel.GetCom("(Label)lbl_item_num") as CLabel;
        this.lbl_item_name = this.panel.GetCom("(Label)lbl_item_name") as CLabel;
        this.lbl_item_tip = this.panel.GetCom("(Label)lbl_item_tip") as CLabel;
        this.lbl_item_numTip = this.panel.GetCom("(Label)lbl_item_numTip") as CLabel;
        this.lbl_btn_use = this.panel.GetCom("(Label)lbl_btn_use") as CLabel;
    }

    void InitDefaultLabel()
    {
        lbl_item_numTip.Text = Language.GetTextByLanguageId(1540);
        lbl_btn_use.Text = Language.GetTextByLanguageId(1539);
    }


    /// <summary>
    /// Id -1 hides this panel and shows the placeholder; any other id does the reverse. The
    /// placeholder is passed by ref but only toggled, never replaced.
    /// </summary>
    public void ShowSelectItemDetailView(int selectId, ref CGameObject go_info_empty)
    {
        if (selectId == -1)
        {
            this.panel.go.SetActive(false);
            go_info_empty.SetActive(true);
        }
        else
        {
            this.panel.go.SetActive(true);
            go_info_empty.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the panel for a non-gem item: border and name colour from eItemRare, icon from the
    /// item config, then the count label.
    /// </summary>
    void ItemDetail(BagItemVo bagItemVo, BaseConfigVo baseConfigVo)
    {
        ItemConfigVo tempItemConfigVo = baseConfigVo as ItemConfigVo;
        sp_item_border.SetSpriteName("border_ty_0001_0" + (int)tempItemConfigVo.eItemRare);
        // Name and description come from the bag entry's own config, while the colour follows the
        // rarity of the config passed in.
        lbl_item_name.SetColor(Const.GetRareColor(tempItemConfigVo.eItemRare));
        lbl_item_name.Text = bagItemVo.configVo.name;
        lbl_item_tip.Text = bagItemVo.configVo.desc;
        if (tempItemConfigVo != null)
        {
            sp_item_icon.SetSpriteName(tempItemConfigVo.icon);
            // Item 1000003 with count 999999 shows a language text instead of a number.
            if (curSelectBagItemID == 1000003 && bagItemVo.number == 999999)
            {
                lbl_item_num.Text = Language.GetTextByLanguageId(1501);
            }
            else
            {
                // max 0 shows the bare count; otherwise the label is count/cap. For 1010201 and
                // 1010101 the cap adds the VIP level's lig_max or Alc_max, so count 5, max 10 and
                // bonus 3 give "5/13".
                if (tempItemConfigVo.max == 0)
                {
                    lbl_item_num.Text = bagItemVo.number.ToString();
                }
                else if (tempItemConfigVo.id == 1010201)
                {
                    RoleMessageVo roleMessage = RoleData.Ins.GetCurRole();
                    // If the role or its VIP row is missing, the count label is not updated and
                    // keeps its earlier text.
                    if (roleMessage!=null)
                    {
                        VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessage.vipLevel);
                        if (vipConfigVo!=null)
                        {
                            lbl_item_num.Text = bagItemVo.number + "/" + (tempItemConfigVo.max + vipConfigVo.lig_max);
                        }
                    }
                }
                else if (tempItemConfigVo.id == 1010101)
                {
                    RoleMessageVo roleMessage = RoleData.Ins.GetCurRole();
                    if (roleMessage != null)
                    {
                        VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessage.vipLevel);
                        if (vipConfigVo != null)
                        {
                            lbl_item_num.Text = bagItemVo.number + "/" + (tempItemConfigVo.max + vipConfigVo.Alc_max);
                        }
                    }
                }
                else
                {
                    lbl_item_num.Text = bagItemVo.number + "/" + (tempItemConfigVo.max);
                }
            }
        }
    }

    /// <summary>
    /// Gem counterpart of ItemDetail, using eGemRare, gemicon and maxquantity.
    /// </summary>
    void GemDetail(BagItemVo bagItemVo, BaseConfigVo baseConfigVo)
    {
        GemConfigVo tempGemConfigVo = baseConfigVo as GemConfigVo;
        sp_item_border.SetSpriteName("border_ty_0001_0" + (int)tempGemConfigVo.eGemRare);
        if (tempGemConfigVo != null)
        {
            sp_item_icon.SetSpriteName(tempGemConfigVo.gemicon);
            // maxquantity 0 gives a bare count; anything else gives count/maxquantity, such as
            // "4/20".
            if (tempGemConfigVo.maxquantity == 0)
            {
                lbl_item_num.Text = bagItemVo.number.ToString();
            }
            else
            {
                lbl_item_num.Text = bagItemVo.number + "/" + tempGemConfigVo.maxquantity;
            }
            lbl_item_name.SetColor(Const.GetRareColor(tempGemConfigVo.eGemRare));
            lbl_item_name.Text = bagItemVo.configVo.name;
            lbl_item_tip.Text = bagItemVo.configVo.desc;
        }
    }
    public int RefreshSelectItemDetail(int id, BagItemType curBagItemType, ref CGameObject go_info_empty)
    {
        // The panel is toggled first, whether or not the id is found below.
        ShowSelectItemDetailView(id, ref go_info_empty);
        curSelectBagItemID = id;
        // Both keys must exist; if either is missing, the labels keep what the previous selection
        // set.
        if (BagData.Ins.dic_bagItems.ContainsKey(curBagItemType))
        {
            if (BagData.Ins.dic_bagItems[curBagItemType].ContainsKey(curSelectBagItemID))
            {
                BagItemVo bagItemVo = BagData.Ins.dic_bagItems[curBagItemType][curSelectBagItemID];
                BaseConfigVo baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(curSelectBagItemID);
                // The config type, not the bag type, decides which filler runs; configs of other
                // types leave the labels unchanged.
                if (baseConfigVo is GemConfigVo)
                {
                    GemDetail(bagItemVo, baseConfigVo);
                }
                else if (baseConfigVo is ItemConfigVo)
                {
                    ItemDetail(bagItemVo, baseConfigVo);
                }
            }
        }
        // SetBtnUseState does its own lookup with the curBagItemType field.
        SetBtnUseState();
        // Returns the id it was given, unchanged.
        return id;
    }

    public void SetBtnUseState()
    {
        // If the entry is not found, the button keeps its current enabled state.
        if (BagData.Ins.dic_bagItems.ContainsKey(curBagItemType))
        {
            if (BagData.Ins.dic_bagItems[curBagItemType].ContainsKey(curSelectBagItemID))
            {
                BagItemVo bagItemVo = BagData.Ins.dic_bagItems[curBagItemType][curSelectBagItemID];
                // Battlefield prop types always disable the button here.
                if (bagItemVo.configVo.eItemTopType == ItemTopType.battlefield_props_def ||
                   bagItemVo.configVo.eItemTopType == ItemTopType.battlefield_props_atk || 
                   bagItemVo.configVo.eItemTopType == ItemTopType.battlefield_props_special
                    )
                {
                    btn_use.SetEnable(false);
                }
                else
                {
                    if(bagItemVo.configVo.eItemTopType == ItemTopType.Strategics)
                    {
                        // Strategics items of sub type 3 or 5 are disabled, and the return skips
                        // the check below.
                        if (bagItemVo.configVo.subType == 3 || bagItemVo.configVo.subType == 5)
                        {
                            btn_use.SetEnable(false);
                            return;
                        }
                    }

                    //不让使用世界地图
                    if (bagItemVo.configVo.eItemTopType == ItemTopType.inline_activity && bagItemVo.configVo.subType == 1)
                    {
                        btn_use.SetEnable(false);
                    }
                    else
                    {
                        btn_use.SetEnable(true);
                    }
                  
                }
            }
        }
    }
    
    /// <summary>
    /// Each branch acts only for a matching top type and sub type; entries outside them, or missing
    /// from the dictionary, do nothing on click.
    /// </summary>
    public void BtnClickUse(CButton resource)
    {
        if (BagData.Ins.dic_bagItems.ContainsKey(curBagItemType))
        {
            if (BagData.Ins.dic_bagItems[curBagItemType].ContainsKey(curSelectBagItemID))
            {
                BagItemVo bagItemVo = BagData.Ins.dic_bagItems[curBagItemType][curSelectBagItemID];
                // change_name_card opens its window with no count or level check.
                if(bagItemVo.configVo.eItemTopType == ItemTopType.change_name_card)
                {
                    MediatorManager.Ins.GetBaseMediator<ChangeNameCardMediator>().Open();
                }
                else if (bagItemVo.configVo.eItemTopType == ItemTopType.treasureBox)
                {
                    //选择箱子 打开选择界面
                    if (bagItemVo.configVo.subType == 3)
                    {
                        // Box sub type 3 hands the box id to the reward-choice window, which opens
                        // itself when the id has an item config.
                        MediatorManager.Ins.GetBaseMediator<BagSelectBoxRewardMediator>().RefreshItemList(curSelectBagItemID);
                    }
                    else
                    {
                        // Other boxes are opened directly with a request for the entry's itemId
                        // and 1, and only when at least one is held.
                        if (bagItemVo.number >=1)
                        {
                             BagData.Ins.SendOpenTreasureChestsReq(bagItemVo.itemId,1);
                        }
                    }

                }
                else if (bagItemVo.configVo.eItemTopType == ItemTopType.Strategics)
                {
                    // Sub types 1 and 2 each require the role level to reach a configured opening
                    // level. Below it, or with no current role, a tip with that level is shown
                    // instead. Sub type 4 opens its window with no level check.
                    if (bagItemVo.configVo.subType == 1)
                    {
                        //判断是否达到等级
                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel)
                        {
                            MediatorManager.Ins.GetBaseMediator<StrategicsMediator>().Open();
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(67, Singleton<CurConfigManager>.Ins.StrategicsOpenPlayerLevel));
                        }
                    }
                    else if (bagItemVo.configVo.subType == 2)
                    {
                        //判断是否达到等级
                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.TavernOpenPlayerLevel)
                        {
                            MediatorManager.Ins.GetBaseMediator<RecruitMediator>().Open();
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(70, Singleton<CurConfigManager>.Ins.TavernOpenPlayerLevel));
                        }
                    }
                    else if (bagItemVo.configVo.subType == 4)
                    {
                        MediatorManager.Ins.GetBaseMediator<SacrificeMediator>().Open();
                    }
                }
               
                else if (bagItemVo.configVo.eItemTopType == ItemTopType.equipment)
                {
                    // Both equipment sub types use the same equipment opening level and differ
                    // only in the function type handed to EquipMediator.
                    if (bagItemVo.configVo.subType == 1)
                    {
                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                        {
                            MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Reinforce);
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(65, Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel));
                        }

                    }
                    else if (bagItemVo.configVo.subType == 2)
                    {
                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel)
                        {
                            MediatorManager.Ins.GetBaseMediator<EquipMediator>().SetCurEFunctionType(EFunctionType.Create);
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(65, Singleton<CurConfigManager>.Ins.EquipOpenPlayerLevel));
                        }
                    }
                }
                else if (bagItemVo.configVo.eItemTopType == ItemTopType.general)
                {
                    // Only sub type 1 is handled; it passes false to
                    // GeneralTeamMediator.SetCurEFunctionType once the level check passes.
                    if (bagItemVo.configVo.subType == 1)
                    {
                        if (RoleData.Ins.GetCurRole() != null && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel)
                        {
                            MediatorManager.Ins.GetBaseMediator<GeneralTeamMediator>().SetCurEFunctionType(false);
                        }
                        else
                        {
                            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(68, Singleton<CurConfigManager>.Ins.GeneralOpenPlayerLevel));
                        }
                    }
                }
            }
        }
    }
}
