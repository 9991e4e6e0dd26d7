/*
 * One tab button inside a day of the seven-day activity. UpdateUI stores the tab id, sets the name
 * and refreshes the red point; the tens digit of the id is the day, so tab 31 belongs to day 3. A
 * click asks SevenDayActivityMediator to show this tab unless it is already the mediator's current
 * tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ComponentSevenDayTabItem : BaseComponentView
{
    public CButton btn_tag; //按钮
    public CSprite sp_select_icon;//选择Sprite
    public CLabel lbl_name; //描述
    public CSprite sp_tag_redPoint;//红点

    /// <summary>
    /// Tab id set by UpdateUI; it is 0 until then.
    /// </summary>
    int curTab;

    protected override void GetCom()
    {
        btn_tag = panel.GetCom(@"(Button)btn_tag") as CButton;
        sp_select_icon = panel.GetCom(@"(Sprite)sp_select_icon") as CSprite;
        lbl_name = panel.GetCom(@"(Label)lbl_name") as CLabel;
        sp_tag_redPoint = panel.GetCom(@"(Sprite)sp_tag_redPoint") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_tag.SetClickDelegate(BtnClickTab);
    }

    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 20;
    }

    void BtnClickTab(CButton resource)
    {
        // Clicking the tab already shown does nothing. Otherwise the mediator's current day is
        // kept and only the tab changes.
        int tab = MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().curTabId;
        if (curTab != tab)
        {
            int curDay = MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().curDayId;
            MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().RefreshDayPanelUI(curDay, curTab);
        }
    }

    public void UpdateUI(Act_insideMessageVo vo, int tab)
    {
        if (vo != null)
        {
            curTab = tab;
            lbl_name.Text = vo.name;
            RefreshRedPointShow(tab);
        }
    }

    //TAB选中光效展示更新
    public void RefreshSelectIconShow(bool isShow)
    {
        sp_select_icon.SetActive(isShow);
    }

    //红点更新
    public void RefreshRedPointShow(int tabId)
    {
        bool isShow = false;
        // Tabs of days after curSevenDayDay never show a red point.
        if (tabId / 10 <= SevenDayActivityData.Ins.curSevenDayDay)
        {
            List<InsActTaskVo> voList = SevenDayActivityData.Ins.GetActivityTaskList(tabId / 10, tabId);
            //限时购买TAB 红点处理
            if (voList.Count > 0 && voList[0].insideConfigVo != null)
            {
                // The first field of details1 gives the tab's activity type. Type 15, marked as
                // limited purchase, always hides the red point.
                string[] detailsStrArray = voList[0].insideConfigVo.details1.Split(';');
                if (detailsStrArray != null && detailsStrArray.Length > 0)
                {
                    int actTypeId = GameUtil.IntParse(detailsStrArray[0]);
                    if (actTypeId == 15)//限购
                    {
                        UpdateRedPointShow(isShow);
                        return;
                    }
                }
            }
            // For other types, a single task with progress 1 whose reward is not yet received
            // (receiveProgress other than 1) is enough to show the red point.
            for (int i = 0; i < voList.Count; i++)
            {
                if (voList[i].messageVo != null)
                {
                    if (voList[i].messageVo.receiveProgress != 1 && voList[i].messageVo.progress == 1)
                    {
                        isShow = true;
                        break;
                    }
                }
            }
        }
        UpdateRedPointShow(isShow);
    }

    void UpdateRedPointShow(bool isShow)
    {
        sp_tag_redPoint.SetActive(isShow);
    }
}
