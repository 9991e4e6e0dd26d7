/*
 * Runs the sign-in window. Init builds one ComponentSignView per reward config of the SevenSign
 * activity, keyed by task ids 1 to n, and seeds SignData with a placeholder entry for any day it
 * lacks. FirstOpen subscribes to SignData.UpdateSignDelegate and then re-applies SignData's
 * entries to the rows by task id. Each later update refreshes one row and the menu's sign red
 * point, and the recharge and VIP buttons open those windows.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class SignMediator : BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_items;
    private CButton btn_recharge;
    private CButton btn_vip;
    private CLabel lbl_title;
    private CLabel lbl_logInDay;
    private CLabel lbl_rewardTitle;
    private CLabel lbl_vipRewardTitle;
    private CLabel lbl_wantToRecharge;
    private CLabel lbl_vip;
    private CLabel lbl_privilege;

    /// <summary>
    /// Rows keyed by task id; the key set is fixed when the list is built, and every row lookup
    /// depends on it.
    /// </summary>
    Dictionary<int, ComponentSignView> dicSignView = new Dictionary<int, ComponentSignView>();

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/activity/sign/panel_sign");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        btn_recharge = panel.GetCom("(Button)btn_recharge") as CButton;
        btn_vip = panel.GetCom("(Button)btn_vip") as CButton;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_logInDay = panel.GetCom("(Label)lbl_logInDay") as CLabel;
        lbl_rewardTitle = panel.GetCom("(Label)lbl_rewardTitle") as CLabel;
        lbl_vipRewardTitle = panel.GetCom("(Label)lbl_vipRewardTitle") as CLabel;
        lbl_wantToRecharge = panel.GetCom("(Label)lbl_wantToRecharge") as CLabel;
        lbl_vip = panel.GetCom("(Label)lbl_vip") as CLabel;
        lbl_privilege = panel.GetCom("(Label)lbl_privilege") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        this.SetFix(WinPos.SignWinPos);
        this.SetMaskActive(true);

        btn_close.SetClickDelegate(Close);
        btn_recharge.SetClickDelegate(BtnClickRecharge);
        btn_vip.SetClickDelegate(BtnClickVIP);
        dicSignView.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        // Built before the language texts are set; it also sets lbl_title from the activity name.
        InitSignActivityTaskList();

        lbl_logInDay.Text = Language.GetTextByLanguageId(1076);
        lbl_rewardTitle.Text = Language.GetTextByLanguageId(1077);
        lbl_vipRewardTitle.Text = Language.GetTextByLanguageId(1078);
        lbl_wantToRecharge.Text = Language.GetTextByLanguageId(1079);
        lbl_vip.Text = Language.GetTextByLanguageId(1080);
        lbl_privilege.Text = Language.GetTextByLanguageId(1081);


    }

    public override void InitFontSettingKorea()
    {
        lbl_logInDay.FontSize = 14;
        lbl_rewardTitle.FontSize = 14;
        lbl_vipRewardTitle.FontSize = 14;
        lbl_title.FontSize = 28;
        lbl_wantToRecharge.FontSize = 24;
        lbl_vip.FontSize = 18;
        lbl_privilege.FontSize = 24;

    }

    protected override void FirstOpen()
    {
        SignData.Ins.UpdateSignDelegate += updateSignActivity;

        // Applied after subscribing, replacing the placeholder state the rows were drawn with in
        // Init.
        RefreshSignDateDic();
    }

    private void BtnClickRecharge(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<RechargeMediator>().Open();
    }

    private void BtnClickVIP(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<VipMediator>().Open();
    }

    //初始化签到显示列表
    public void InitSignActivityTaskList()
    {
        // Does nothing when the SevenSign activity is absent, leaving the list empty.
        DBOActVo signActVo = DBOActivityData.Ins.GetActivityByActType(ActivityType.SevenSign);

        if (signActVo != null)
        {
            lbl_title.Text = signActVo.messageVo.name;
            // This guard stops a second call from adding a duplicate set of rows.
            if (dicSignView.Count == 0)
            {
                //已显示条数列表为空
                for (int i = 0; i < signActVo.messageVo.rewardConfigs.Count; i++)
                {
                    ComponentSignView signView = spl_items.AddItem<ComponentSignView>();
                    //设置内部层级，不然动画会扰乱
                    signView.spl_coin_items.tf.GetComponent<UIPanel>().depth = this.panel.go.GetComponent<UIPanel>().depth + 2;
                    // Task ids are 1-based positions in rewardConfigs, so seven configs give ids 1
                    // to 7.
                    int taskId = i + 1;
                    dicSignView.Add(taskId, signView);
                    TaskMessageVo taskVo = new TaskMessageVo();
                    ActTaskVo actTaskVo = new ActTaskVo(taskId, taskVo, signActVo.actId);
                    // Existing SignData entries are kept, and only missing days get the
                    // placeholder built from an empty TaskMessageVo; the row itself is always
                    // drawn from the new placeholder.
                    if (!SignData.Ins.dicSignItem_Vo.ContainsKey(taskId))
                    {
                        SignData.Ins.dicSignItem_Vo.Add(taskId, actTaskVo);
                    }
                    dicSignView[taskId].RefreshItem(actTaskVo);
                }
                spl_items.Reposition(true);
            }
        }
    }

    //更新签到列表
    public void updateSignActivity(int taskId)
    {
        // Expects a row for every task id SignData holds; the indexer throws KeyNotFoundException
        // when no row was built for it.
        if (SignData.Ins.dicSignItem_Vo.ContainsKey(taskId))
        {
            dicSignView[taskId].RefreshItem(SignData.Ins.dicSignItem_Vo[taskId]);
            MediatorManager.Ins.GetBaseMediator<MenuMediator>().menuUpMediatorView.RefreshSignRedPointShow();
        }
    }

    private void RefreshSignDateDic()
    {
        List<ActTaskVo> actTaskVoList = SignData.Ins.GetSignSortedList();
        // Matches rows by task id, so the sorted order does not decide which row gets which entry.
        if (dicSignView.Count > 0)
        {
            for (int i = 0; i < actTaskVoList.Count; i++)
            {
                if (dicSignView.ContainsKey(actTaskVoList[i].taskId))
                {
                    dicSignView[actTaskVoList[i].taskId].RefreshItem(actTaskVoList[i]);
                }
            }
        }
    }

    //更新列表
    public void UpdateSignItem()
    {
        if (isNoOpen)
            return;

        // Pairs rows with the sorted list by position, not by task id, so the list needs at least
        // as many entries as there are rows, or the indexer throws.
        List<ActTaskVo> actTaskVoList = SignData.Ins.GetSignSortedList();
        int index = 0;
        foreach (ComponentSignView componentSignView in dicSignView.Values)
        {
            componentSignView.RefreshItem(actTaskVoList[index]);
            index = index + 1;
        }

    }
}
