/*
 * Fills one row of an event's cost or reward list. It shows either a fixed description text chosen
 * by itemId, or an icon and a name with a signed amount looked up in the config tables by item
 * category.
 */
using UnityEngine;

public class AffairEventItemView : BaseComponentView {
    public CSprite sp_item_icon;
    public CSprite sp_item_des_icon;
    public CLabel lbl_content;

    protected override void GetCom()
    {
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        sp_item_des_icon = panel.GetCom("(Sprite)sp_item_des_icon") as CSprite;
        lbl_content = panel.GetCom("(Label)lbl_content") as CLabel;
    }
    public override void InitFontSettingKorea()
    {
        lbl_content.FontSize = 26;
    }
    /// <summary>
    /// isDesType takes priority over isReward. In the description branch only itemIds 1, 4 and 9
    /// set text, so any other id leaves the label as it was.
    /// </summary>
    public void RefreshUI(bool isReward, int itemId, int num, bool isDesType = false,int isPro = 0) {
        if (isDesType) {
            sp_item_icon.SetActive(false);
            sp_item_des_icon.SetActive(true);
            if (itemId == 1) {
                lbl_content.Text = Language.GetTextByLanguageId(242);
            }
            else if (itemId == 4) {
                lbl_content.Text = Language.GetTextByLanguageId(243);
            }
            else if (itemId == 9) {
                lbl_content.Text = Language.GetTextByLanguageId(244);
            }
        }
        else {
            sp_item_icon.SetActive(true);
            sp_item_des_icon.SetActive(false);
            if (isReward) {
                // The category is itemId / 1000000 by integer division: 1000005 gives 1 and reads
                // ItemConfigVo, 4 reads GemConfigVo and 3 reads EquipConfigVo. Any other category
                // only logs, and a missing config row also leaves the previous icon and text.
                if (itemId / 1000000 == 1) {
                    ItemConfigVo vo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
                    if (vo != null) {
                        if(isPro==2)
                        {
                            sp_item_icon.SetSpriteName(vo.icon);
                            // With isPro 2 the reward is a percentage of the current role's
                            // grain_capacity, truncated to int. For example, num 5 with capacity
                            // 20000 gives 5 / 100 * 20000 = 1000, shown as name+1000. GetCurRole
                            // must return a role here.
                            lbl_content.Text = vo.name + "+" + (int)(num / 100f * RoleData.Ins.GetCurRole().grain_capacity);
                        }
                        else
                        {
                        sp_item_icon.SetSpriteName(vo.icon);
                        lbl_content.Text = vo.name + "+" + num;
                        }
                    }
                }
                else if (itemId / 1000000 == 4) {
                    GemConfigVo vo = ConfigManager.Ins.Get<GemConfigVo>(itemId);
                    if (vo != null) {
                        sp_item_icon.SetSpriteName(vo.gemicon);
                        lbl_content.Text = vo.gemname + "+" + num;
                    }
                }
                else if (itemId / 1000000 == 3) {
                    EquipConfigVo vo = ConfigManager.Ins.Get<EquipConfigVo>(itemId);
                    if (vo != null) {
                        sp_item_icon.SetSpriteName(vo.icon);
                        lbl_content.Text = vo.name + "+" + num;
                    }
                }
                else {
                    LogUtil.Log_soltenor("没有奖励物品类型：" + itemId / 1000000);
                }
            }
            else {
                // Costs read ItemConfigVo whatever the category and show the amount with a minus
                // sign.
                ItemConfigVo vo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
                if (vo != null) {
                    sp_item_icon.SetSpriteName(vo.icon);
                    lbl_content.Text = vo.name + "-" + num;
                }
            }
        }
    }
}
