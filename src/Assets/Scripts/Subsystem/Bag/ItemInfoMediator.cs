/*
 * Runs a pop-up that shows one item's or gem's icon, rarity border, name, description and held
 * count. OpenUI checks that the id has an item config and opens the window. It then works out the
 * count from ItemData, from fields of the current role, or as zero, and hands it to ShowItem.
 * ShowItem picks the gem or item config by id and fills the labels. Clicking the mask closes the
 * window.
 */
using UnityEngine;

public class ItemInfoMediator : BaseMediator
{
    private CLabel lbl_item_name;
    private CLabel lbl_item_tip;
    private CLabel lbl_item_num;
    private CSprite sp_item_border;
    private CSprite sp_item_icon;
    private CLabel lbl_item_num_tip;

    public ItemInfoMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/bag/panel_item_info");
    }
    protected override void GetCom()
    {
        lbl_item_name = this.panel.GetCom("(Label)lbl_item_name") as CLabel;
        lbl_item_tip = this.panel.GetCom("(Label)lbl_item_tip") as CLabel;
        lbl_item_num = this.panel.GetCom("(Label)lbl_item_num") as CLabel;
        sp_item_border = this.panel.GetCom("(Sprite)sp_item_border") as CSprite;
        sp_item_icon = this.panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        lbl_item_num_tip = this.panel.GetCom("(Label)lbl_item_num_tip") as CLabel;

    }
    protected override void Init()
    {
        GetCom();
        SetFix(136);
        lbl_item_num_tip.Text = Language.GetTextByLanguageId(1559);
        // Clicking the mask button closes the window.
        maskView.btn_mask.SetClickDelegate(Close);

        lbl_item_num_tip.Text = Language.GetTextByLanguageId(1099);
    }

    /// <summary>
    /// Sets fixed sizes for the four text labels, overriding the prefab values whenever this
    /// override runs.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        lbl_item_name.FontSize = 32;
        lbl_item_tip.FontSize = 20;
        lbl_item_num_tip.FontSize = 22;
        lbl_item_num.FontSize = 22;
    }

    public void OpenUI(int itemId)
    {
        // Ids with no item config return without opening the window, so ShowItem's gem branch is
        // reached only for ids that also have an item config.
        ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
        if (itemConfigVo != null)
        {
            Open();
            ItemVo itemVo = ItemData.Ins.GetItem(itemId);
            // A held item record wins; otherwise, ids whose useType is the role type read their
            // count from the role.
            if (itemVo != null)
            {
                ShowItem(itemId, itemVo.messageVo.itemNum);
            }
            else if(itemConfigVo.useType == (int)BagItemResourceType.RoleType)
            {
                int num = 0;
                RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                if (roleMessageVo != null)
                {
                    if (itemId == 1000001)
                    {
                        num = roleMessageVo.gold;
                    }
                    else if (itemId == 1000002)
                    {
                        num = roleMessageVo.coin;
                    }
                    else if (itemId == 1000003)
                    {
                        num = roleMessageVo.food;
                    }
                    else if (itemId == 1000004)
                    {
                        num = roleMessageVo.marble;
                    }
                    else if (itemId == 1000005)
                    {
                        num = roleMessageVo.ironOre;
                    }
                    else if (itemId == 1000006)
                    {
                        num =(int)roleMessageVo.exp;
                    }
                    else if (itemId == 1000007)
                    {
                        // The merit count is used only when merit data exists and a military
                        // config row exists for its level; otherwise it stays 0.
                        MeritMessageVo meritMessageVo = MilitaryExploitsData.Ins.curMeritMessageVoInfo;
                        if (meritMessageVo!=null)
                        {
                            MilitaryConfigVo militaryConfigVo = ConfigManager.Ins.Get<MilitaryConfigVo>(meritMessageVo.meritLevel);
                            if (militaryConfigVo!=null)
                            {
                                num = meritMessageVo.levelMerirt;
                            }
                        }
                    }
                    else if (itemId == 1000008)
                    {
                        num=roleMessageVo.vipExp;
                    }
                    ShowItem(itemId, num);
                }
            }
            else
            {
                // Everything else shows a count of 0.
                ShowItem(itemId, 0);
            }
        }
    }

    void ShowItem(int itemId, int itemNum=0, float scale = 1)
    {
        // Scale applies to the icon's parent; OpenUI always passes the default 1.
        sp_item_icon.tf.parent.localScale = Vector3.one * scale;
        BaseConfigVo baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
        //宝石
        if (baseConfigVo is GemConfigVo)
        {
            GemConfigVo gemConfigVo = baseConfigVo as  GemConfigVo;
            sp_item_border.SetSpriteName("border_ty_0001_0" + (int)gemConfigVo.eGemRare);
            if (gemConfigVo != null)
            {
                sp_item_icon.SetSpriteName(gemConfigVo.gemicon);
                // Unlike items, the gem count is always written as count/maxquantity, with no
                // separate case for 0.
                lbl_item_num.Text = itemNum + "/" + gemConfigVo.maxquantity;
            }
            lbl_item_name.Text = gemConfigVo.gemname;
            lbl_item_name.SetColor(Const.GetRareColor(gemConfigVo.eGemRare));
            // The description is a fixed language text chosen per rarity, one for each of the six
            // listed members; any other rarity leaves the tip unchanged.
            if (gemConfigVo.eGemRare == ERare.bai)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(80);
            }
            else if (gemConfigVo.eGemRare == ERare.lv)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(81);
            }
            else if (gemConfigVo.eGemRare == ERare.lan)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(82);
            }
            else if (gemConfigVo.eGemRare == ERare.zi)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(83);
            }
            else if (gemConfigVo.eGemRare == ERare.cheng)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(84);
            }
            else if (gemConfigVo.eGemRare == ERare.hong)
            {
                lbl_item_tip.Text = Language.GetTextByLanguageId(85);
            }

        }
        //道具
        else if (baseConfigVo is ItemConfigVo)
        {
            ItemConfigVo itemConfigVo = baseConfigVo as ItemConfigVo;
            sp_item_border.SetSpriteName("border_ty_0001_0" + (int)itemConfigVo.eItemRare);
            if (itemConfigVo != null)
            {
                sp_item_icon.SetSpriteName(itemConfigVo.icon);
                // Item 1000003 with count 999999 shows a language text instead of the number.
                if (itemId == 1000003 && itemNum == 999999)
                {
                    lbl_item_num.Text = Language.GetTextByLanguageId(22);
                }
                else
                {
                    // max 0 shows the bare count; otherwise the label is count/cap, where 1010201
                    // and 1010101 add the VIP level's lig_max or Alc_max to max. Count 7, max 20
                    // and bonus 5 give "7/25".
                    if (itemConfigVo.max == 0)
                    {
                        lbl_item_num.Text = itemNum.ToString();
                    }
                    else if (itemConfigVo.id == 1010201)
                    {
                        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                        // A missing role or VIP row leaves the count label with its earlier text.
                        VipConfigVo vipConfigVo = roleMessageVo != null ? ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel) : null;
                        if (vipConfigVo != null)
                        {
                            lbl_item_num.Text = itemNum + "/" + (itemConfigVo.max + vipConfigVo.lig_max);
                        }
                    }
                    else if (itemConfigVo.id == 1010101)
                    {
                        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                        VipConfigVo vipConfigVo = roleMessageVo != null ? ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel) : null;
                        if (vipConfigVo != null)
                        {
                            lbl_item_num.Text = itemNum + "/" + (itemConfigVo.max + vipConfigVo.Alc_max);
                        }
                    }
                    else
                    {
                        lbl_item_num.Text = itemNum + "/" + (itemConfigVo.max);
                    }
                }

                lbl_item_name.Text = itemConfigVo.name;
                lbl_item_name.SetColor(Const.GetRareColor(itemConfigVo.eItemRare));
                // Items take their description from config, unlike gems.
                lbl_item_tip.Text = itemConfigVo.desc;
            }
        }
    }
}
