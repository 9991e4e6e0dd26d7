/*
 * Drives one tile of the recharge grid. UpdateUI reads a RechargeConfigVo by id, fills the icon,
 * price, gold and bonus labels, and stores the id in curRechargeId for the click handler. A click
 * either sends a purchase order through RechargeData or, for recharge ids 131 and 132, goes
 * through MonthCardData first, so that a card the player already holds shows a tip instead of a
 * new order. UpdateUI must run before any click, because curRechargeId starts at 0.
 */
using UnityEngine;

/// <summary>
/// item
/// </summary>
public class ComponetRechargeView: BaseComponentView
{
    #region 物体申明
    public CButton btn_item;

    public CSprite sp_icon;

    public CLabel lbl_money_num;

    public CLabel lbl_get_num;

    public CLabel lbl_get_tip;

    public CLabel lbl_reward_num;

    public CGameObject go_first_bg;

    public CLabel lbl_full;

    public CLabel lbl_give_tip;

    public CLabel lbl_gold_tip;

    public CLabel lbl_name;
    #endregion
    
    /// <summary>
    /// Id of the config shown by the last successful UpdateUI. It stays 0 until then and is not
    /// changed when the config lookup fails.
    /// </summary>
    private int curRechargeId;

    protected override void GetCom()
    {
        btn_item = panel.GetCom("(Button)btn_item") as CButton;
		sp_icon= panel.GetCom("(Sprite)sp_icon") as CSprite;
		lbl_money_num= panel.GetCom("(Label)lbl_money_num") as CLabel;
		lbl_get_num= panel.GetCom("(Label)lbl_get_num") as CLabel;
		lbl_reward_num= panel.GetCom("(Label)lbl_reward_num") as CLabel;
        go_first_bg = panel.GetCom("(GameObject)go_first_bg");
        lbl_full = panel.GetCom("(Label)lbl_full") as CLabel;
        lbl_give_tip = panel.GetCom("(Label)lbl_give_tip") as CLabel;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        lbl_get_tip = panel.GetCom("(Label)lbl_get_tip") as CLabel;
        lbl_gold_tip = panel.GetCom("(Label)lbl_gold_tip") as CLabel;
    }

   
    public override void Init(CPanel panel)
    {
        // Base setup runs first. The fields used after it are the ones GetCom fills from the
        // panel.
        base.Init(panel);
        btn_item.SetClickDelegate(BtnClickItem);
        lbl_get_tip.Text =Language.GetTextByLanguageId(5);
        lbl_gold_tip.Text =Language.GetTextByLanguageId(5);
    }
    public override void InitFontSettingKorea()
    {
        lbl_money_num.FontSize = 26;
        lbl_name.FontSize = 24;
        lbl_get_num.FontSize = 18;
        lbl_get_tip.FontSize = 24;
        lbl_reward_num.FontSize = 16;
        lbl_gold_tip.FontSize =23;
        lbl_give_tip.FontSize = 23;
        lbl_full.FontSize = 20;
    
    }


    private void BtnClickItem(CButton resource)
    {
        // Ids 131 and 132 are handled as month-card entries here and in UpdateUI; every other id
        // sends an order directly.
        if(curRechargeId == 131 || curRechargeId == 132)
        {
            ClickMonthCard();
        }
        else
        {
            // Stored before the request is sent, because GetOrderRespReceive reads clickRechargeId
            // to find the config when the order response arrives.
            RechargeData.Ins.clickRechargeId = curRechargeId;
            RechargeData.Ins.SendGetOrderReq(curRechargeId);
        }
    }

    private void ClickMonthCard()
    {
        int id  = MonthCardData.Ins.GetIdByRechargeId(curRechargeId);
        // When GetIdByRechargeId returns 0, the click has no effect and nothing is logged.
        if(id != 0)
        {
            MonthCardVo monthCardVo = MonthCardData.Ins.GetMonthCard(id);
            if(monthCardVo != null && monthCardVo.messageVo != null)
            {
                // A stats value of -1 leads to a normal order for the card. Any other value shows
                // the text of TipsConfigVo 134 or 135 instead of ordering.
                if(monthCardVo.messageVo.stats == -1)
                {
                    RechargeData.Ins.clickRechargeId = curRechargeId;
                    RechargeData.Ins.SendGetOrderReq(curRechargeId);
                }
                else
                {
                    if(curRechargeId == 131)
                    {
                       TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(134); 
                       if(tipsConfigVo != null)
                            MediatorManager.Ins.OpenTipsMediator(tipsConfigVo.text);
                    }
                    else if(curRechargeId == 132)
                    {
                         TipsConfigVo tipsConfigVo = ConfigManager.Ins.Get<TipsConfigVo>(135); 
                       if(tipsConfigVo != null)
                           MediatorManager.Ins.OpenTipsMediator(tipsConfigVo.text);
                    }
                }
            }        
            else
            {
                LogUtil.LogError_sys("没有该月卡的数据id："+id);
            }
        }
        
    }

    public void UpdateUI(int rechargeId ,bool isRecharge)
    {
        var data = ConfigManager.Ins.Get<RechargeConfigVo>(rechargeId);
        if(data != null)
        {
            curRechargeId = rechargeId;
            sp_icon.SetSpriteName(data.icon);
            lbl_money_num.Text = data.money + Language.GetTextByLanguageId(175);
            lbl_get_num.Text = data.get_gold+"";
            // Month-card tiles hide the first-purchase background, show the card name and use the
            // first entry of rewardNumList as the bonus. These labels stay unchanged when the card
            // is missing or the list is empty.
            if(curRechargeId == 131 || curRechargeId == 132)
            {
                go_first_bg.SetActive(false);
                lbl_name.SetActive(true);
                int id = MonthCardData.Ins.GetIdByRechargeId(curRechargeId);
                if(id != 0)
                {
                    MonthCardVo monthCardVo = MonthCardData.Ins.GetMonthCard(id);
                    if(monthCardVo != null && monthCardVo.configVo != null && monthCardVo.configVo.rewardNumList.Count>0)
                    {
                        lbl_name.Text = monthCardVo.configVo.name;
                        lbl_reward_num.Text = monthCardVo.configVo.rewardNumList[0]+"";
                        lbl_give_tip.Text =  Language.GetTextByLanguageId(1151);
                    }
                    
                }
            }
            else if(isRecharge)
            {
                // isRecharge is true for ids in the server's recharge list. The tile then shows
                // the repeat bonus give_gold and hides the first-purchase background.
                go_first_bg.SetActive(false);
                lbl_name.SetActive(false);
                lbl_give_tip.Text =  Language.GetTextByLanguageId(173);
                lbl_reward_num.Text = data.give_gold+"";
                // Shifts the label left 6 units per digit. For example, give_gold 500 has 3
                // digits, so x = 3 * -6 + 26 = 8 and the label sits at (8, -96).
                int x = data.give_gold.ToString().Length * -6 +26;
               lbl_reward_num.Position = new Vector2(x,-96);
            }
            else
            {
                // Otherwise the tile shows the first-purchase bonus first_give with its
                // background, placed by the same digit rule.
                go_first_bg.SetActive(true);
                lbl_name.SetActive(false);
                lbl_give_tip.Text =Language.GetTextByLanguageId(174);
                 lbl_reward_num.Text = data.first_give+"";
                   int x = data.first_give.ToString().Length * -6 +26;
               lbl_reward_num.Position = new Vector2(x,-96);
            }
            
        }
    }
}
