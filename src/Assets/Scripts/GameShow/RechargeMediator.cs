/*
 * Runs the recharge window. Init builds one ComponetRechargeView per recharge config, keeping only
 * configs marked ios == 1 on iOS, and FirstOpen hooks the window to RechargeData and RoleData.
 * When the server's recharge list changes, tiles whose ids are in it switch to their
 * repeat-purchase display. When the role changes, the VIP level, the progress bar and the gold
 * still needed for the next level are redrawn. dicRechargeItem links config ids to tiles so these
 * updates can find them.
 */
using System.Collections.Generic;
using UnityEngine;


public class RechargeMediator : BaseMediator
{
    #region 物体申明
    
	private CButton btn_close;

	private CButton btn_privilege;

	private CScrollPanel spl_item;

	private CLabel lbl_recharge_value;

	private CLabel lbl_vip_name;

	private CSprite sp_item_icon;

	private CProgressBar pb_progress;

	private CLabel lbl_progress;

	private CSprite sp_vip_icon;

	private CLabel lbl_vip_level;
    private CLabel lbl_rechargeVip_tip;
    private CLabel lbl_privilege;
    private CLabel lbl_vip_nameTip;
    #endregion

    /// <summary>
    /// Tiles keyed by recharge config id. Ids filtered out on iOS have no entry, and
    /// UpdateRechargeIdList skips them.
    /// </summary>
    private Dictionary<int,ComponetRechargeView> dicRechargeItem = new Dictionary<int, ComponetRechargeView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/recharge/panel_recharge");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
		btn_privilege= panel.GetCom("(Button)btn_privilege") as CButton;
		spl_item= panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
		lbl_recharge_value= panel.GetCom("(Label)lbl_recharge_value") as CLabel;
		lbl_vip_name= panel.GetCom("(Label)lbl_vip_name") as CLabel;
		sp_item_icon= panel.GetCom("(Sprite)sp_item_icon") as CSprite;
		pb_progress= panel.GetCom("(ProgressBar)pb_progress") as CProgressBar;
		lbl_progress= panel.GetCom("(Label)lbl_progress") as CLabel;
		sp_vip_icon= panel.GetCom("(Sprite)sp_vip_icon") as CSprite;
		lbl_vip_level= panel.GetCom("(Label)lbl_vip_level") as CLabel;
         lbl_rechargeVip_tip = panel.GetCom("(Label)lbl_rechargeVip_tip") as CLabel;
		lbl_privilege = panel.GetCom("(Label)lbl_privilege")  as CLabel;
        lbl_vip_nameTip = panel.GetCom("(Label)lbl_vip_nameTip") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)MediatorLayerType.FLOAT_PANEL);
        btn_close.SetClickDelegate(Close);
        btn_privilege.SetClickDelegate(BtnClickPrivilege);
        InitItemListUI();
        lbl_privilege.Text = Language.GetTextByLanguageId(1072);
        lbl_vip_nameTip.Text = Language.GetTextByLanguageId(1063);
    }
    public override void InitFontSettingKorea()
    {
        lbl_privilege.FontSize =38;
        lbl_rechargeVip_tip.FontSize = 20;
        lbl_recharge_value.FontSize =20;
        lbl_vip_nameTip.FontSize =20;
        lbl_vip_name.FontSize =28;
        lbl_progress.FontSize =16;
        lbl_vip_level.FontSize = 28;
    }

    protected override void FirstOpen()
    {
        RechargeData.Ins.UpdateRechargeIdListDelegate += UpdateRechargeIdList;
        RoleData.Ins.updateRoleDelegate += UpdateRole;
        // Applies the recharge list RechargeData already holds, because the delegate fires only on
        // later UpdateRecharge calls.
        UpdateRechargeIdList();
    }

    private void BtnClickPrivilege(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
    }

    private void InitItemListUI()
    {
        dicRechargeItem.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        var dict = ConfigManager.Ins.GetList<RechargeConfigVo>();
        List<RechargeConfigVo> rechargeConfigVos = new List<RechargeConfigVo>();
        // On iOS only configs with ios equal to 1 are listed; on other platforms the full config
        // list is used.
        if(SysUtil.isIos)
        {
            for(int i=0;i<dict.Count;i++)
            {
                if(dict[i]!=null && dict[i].ios==1)
                {
                    rechargeConfigVos.Add(dict[i]);
                }
            }
        }
        else
        {
            rechargeConfigVos = dict;
        }
        if(rechargeConfigVos != null && rechargeConfigVos.Count >0)
        {
            // Grid width depends on the count. More than 8 configs gives 5 per line, so 10 tiles
            // make 2 rows of 5; 8 or fewer gives 4 per line.
            if(rechargeConfigVos.Count>8)
            {
                Transform trans = spl_item.Go.transform.Find("offset");
                trans.GetComponent<UIGrid>().maxPerLine= 5;
            }
            else
            {
			    Transform trans = spl_item.Go.transform.Find("offset");
                trans.GetComponent<UIGrid>().maxPerLine= 4;
            }
            for(int i=0;i<rechargeConfigVos.Count;i++)
            {
                var item =spl_item.AddItem<ComponetRechargeView>();
                // Every tile starts in the first-purchase display. UpdateRechargeIdList later
                // switches the tiles whose ids the server lists.
                item.UpdateUI(rechargeConfigVos[i].id,false);
                dicRechargeItem.Add(rechargeConfigVos[i].id,item);
            }
            spl_item.Reposition(true);
        }
        UpdateRole();
    }

    private void UpdateRechargeIdList()
    {
        RechargeInfoMessageVo rechargeInfoMessageVo = RechargeData.Ins.GetRechargeInfo();
        if(rechargeInfoMessageVo != null)
        {
            List<int> rechargeIdList = rechargeInfoMessageVo.list;
            for(int i=0;i<rechargeIdList.Count;i++)
            {
                // Ids with no tile are skipped, and tiles whose id is absent from the list are not
                // reset here.
                if(dicRechargeItem.ContainsKey(rechargeIdList[i]))
                    dicRechargeItem[rechargeIdList[i]].UpdateUI(rechargeIdList[i],true);
            }
        }
    }

    private void UpdateRole()
    {
        // Does nothing while isInit is false. This method runs both from InitItemListUI and from
        // role updates.
        if(!isInit) return;
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if(roleMessageVo != null)
        {
            lbl_vip_level.Text = "VIP"+roleMessageVo.vipLevel;
            // The top VIP level is the config count minus one. For example, with 11 VipConfigVo
            // entries, VIP 10 is the top level and takes the else branch.
            int maxVip = ConfigManager.Ins.GetList<VipConfigVo>().Count -1;
            if(roleMessageVo.vipLevel < maxVip)
            {
                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(roleMessageVo.vipLevel+1);
                if(vipConfigVo != null)
                {
                    // Progress counts vipExp plus amount against the next level's gold. For
                    // example, 300 + 200 = 500 out of 1000 fills the bar to 0.5, shows 500/1000,
                    // and shows 500 as still needed.
                    if(roleMessageVo.vipExp + roleMessageVo.amount < vipConfigVo.gold)
                    {
                        pb_progress.SetValue((float)(roleMessageVo.vipExp + roleMessageVo.amount)/(float)vipConfigVo.gold);
                        lbl_progress.Text = (roleMessageVo.vipExp + roleMessageVo.amount)+"/"+vipConfigVo.gold;
                        lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(176);
                        lbl_recharge_value.SetActive(true);
                        lbl_recharge_value.Text = vipConfigVo.gold - (roleMessageVo.vipExp + roleMessageVo.amount)+"";
                        lbl_vip_name.Text = "VIP"+(roleMessageVo.vipLevel+1);
                    }
                    else
                    {
                        // When the sum already reaches the next level's gold, only the tip text
                        // changes; the bar and progress label keep their previous values.
                        lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(177);
                        lbl_recharge_value.SetActive(false);
                    }
                }
            }
            else
            {
                // At the top level the bar is full, and the label shows vipExp alone against the
                // top level's gold.
                lbl_rechargeVip_tip.Text = Language.GetTextByLanguageId(178);
                lbl_recharge_value.SetActive(false);
                pb_progress.SetValue(1);
                VipConfigVo vipConfigVo = ConfigManager.Ins.Get<VipConfigVo>(maxVip);
                if(vipConfigVo != null)
                {
                     lbl_progress.Text = roleMessageVo.vipExp + "/" + vipConfigVo.gold;
                }
            }
        }
    }
}
