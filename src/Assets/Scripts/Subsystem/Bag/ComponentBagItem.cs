/*
 * Draws one bag slot. ShowItem picks the config by item id and sets the border, icon, count label,
 * red point, full marker and effect, or hides the slot when the count is zero. Clicking the slot
 * passes the stored item id to BagMediator.RefreshSelectUI. RefreshSelectUI here only toggles the
 * selection marker.
 */
using UnityEngine;
public class ComponentBagItem : BaseComponentView
{
    public CButton btn_item;
    public CSprite sp_selected_icon;
    public CSprite sp_reward_image;
    public CSprite sp_red_point;
    public CLabel lbl_item_num;
    public CSprite sp_full_icon;
    public CGameObject go_effect_pos;
    /// <summary>
    /// Id last given to ShowItem; it is kept even when the slot is hidden, and the click handler
    /// reports it.
    /// </summary>
    public int curItemId = 0;

    public ComponentBagItem()
    {
    }

    protected override void GetCom()
    {
        btn_item = this.panel.GetCom("(Button)btn_item") as CButton;
        sp_selected_icon = this.panel.GetCom("(Sprite)sp_selected_icon") as CSprite;
        sp_reward_image = this.panel.GetCom("(Sprite)sp_reward_image") as CSprite;
        sp_red_point = this.panel.GetCom("(Sprite)sp_red_point") as CSprite;
        lbl_item_num = this.panel.GetCom("(Label)lbl_item_num") as CLabel;
        sp_full_icon = this.panel.GetCom("(Sprite)sp_full_icon") as CSprite;
        this.go_effect_pos = this.panel.GetCom("(GameObject)go_effect_pos");
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_item.SetClickDelegate(BtnClickItem);
        // The effect is attached under go_effect_pos once per Init; ShowItem only shows or hides
        // that holder, and only for items.
        Singleton<EffectManager>.Ins.PlayUiEffect("gaojizhuangbei", go_effect_pos.tf, sp_reward_image.GetWidget());
    }

    public void BtnClickItem(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<BagMediator>().RefreshSelectUI(curItemId);
    }

    public void ShowItem(int itemId, int itemNum=0, float scale = 1)
    {
        curItemId = itemId;
        // A zero count hides the whole slot and skips all other updates, so its labels keep their
        // old content.
        if (itemNum == 0)
        {
            go.SetActive(false);
            return;
        }
        else
        {
            go.SetActive(true);
        }
        // Scale applies to the button's parent, so 0.8 shrinks the whole slot to 80%.
        btn_item.tf.parent.localScale = Vector3.one * scale;
        BaseConfigVo baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo(itemId);
        //宝石
        if (baseConfigVo is GemConfigVo)
        {
            GemConfigVo gemConfigVo = baseConfigVo as GemConfigVo;
            // The rarity's integer is appended to the border name, so rarity value 3 selects
            // "border_ty_0001_03".
            btn_item.SetSpriteName("border_ty_0001_0" + (int)gemConfigVo.eGemRare);
            if (gemConfigVo != null)
            {
                sp_red_point.SetActive(false);
                sp_reward_image.SetSpriteName(gemConfigVo.gemicon);
                // maxquantity 0 means no cap and no full marker; otherwise the marker shows once
                // the count reaches the cap.
                if (gemConfigVo.maxquantity == 0)
                {
                    sp_full_icon.SetActive(false);
                }
                else
                {
                    if (itemNum >= gemConfigVo.maxquantity)
                    {
                        sp_full_icon.SetActive(true);
                    }
                    else
                    {
                        sp_full_icon.SetActive(false);
                    }
                }
                lbl_item_num.Text = itemNum.ToString();
            }
        }
        //道具
        else if (baseConfigVo is ItemConfigVo)
        {
            ItemConfigVo itemConfigVo = baseConfigVo as ItemConfigVo;
            btn_item.SetSpriteName("border_ty_0001_0" + (int)itemConfigVo.eItemRare);
            if (itemConfigVo != null)
            {
                // Only treasure boxes get the red point.
                if (itemConfigVo.eItemTopType == ItemTopType.treasureBox)
                {
                    sp_red_point.SetActive(true);
                }
                else
                {
                    sp_red_point.SetActive(false);
                }
                sp_reward_image.SetSpriteName(itemConfigVo.icon);
                // For item 1000003 with count 999999, a language text replaces the number and no
                // full marker is shown.
                if (itemId == 1000003 && itemNum==999999)
                {
                    lbl_item_num.Text = Language.GetTextByLanguageId(22);
                    sp_full_icon.SetActive(false);
                }
                else
                {
                    if (itemConfigVo.max == 0)
                    {
                        sp_full_icon.SetActive(false);
                    }
                    else
                    {
                        // With no current role, the full marker is left as it was.
                        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
                        if (roleMessageVo != null)
                        {
                            // For 1010201 and 1010101 the cap adds a VIP-level bonus (lig_max or
                            // Alc_max): max 10 and bonus 5 give cap 15, so count 15 shows full. If
                            // the VIP row is missing, the cap stays 0, so any count from 0 up
                            // shows full.
                            int count = 0;
                            if (itemConfigVo.id == 1010201)
                            {
                                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                                if (vipConfigVo !=null)
                                {
                                    count = itemConfigVo.max + vipConfigVo.lig_max;
                                }
                            }
                            else if (itemConfigVo.id == 1010101)
                            {
                                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel);
                                if (vipConfigVo != null)
                                {
                                    count = itemConfigVo.max + vipConfigVo.Alc_max;
                                }
                            }
                            else
                            {
                                count = itemConfigVo.max;
                            }

                            if (itemNum >= count)
                            {
                                sp_full_icon.SetActive(true);
                            }
                            else
                            {
                                sp_full_icon.SetActive(false);
                            }
                        }

                      
                    }
                    lbl_item_num.Text = itemNum.ToString();
                }


                // Gems skip this step, so their effect holder keeps its previous visibility.
                if (itemConfigVo.eff_control == 0)
                {
                    go_effect_pos.SetActive(false);
                }
                else
                {
                    go_effect_pos.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides only the selection marker; nothing else in the slot changes.
    /// </summary>
    public void RefreshSelectUI(bool isShow)
    {
        sp_selected_icon.SetActive(isShow);
    }
}
