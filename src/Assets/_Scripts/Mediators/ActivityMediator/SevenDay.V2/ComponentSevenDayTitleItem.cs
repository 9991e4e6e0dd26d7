/*
 * One day button in the seven-day activity's row of days. UpdateUI stores the day, sets its label
 * from text 19 with the day written in Chinese numerals, and refreshes the red point. A click on
 * any day other than the mediator's current one picks a tab of that day from SevenDayActivityData
 * and asks the mediator to show that day and tab. The red point sums up the day's tabs, using the
 * tab items' id scheme of the day times ten plus a 1-based tab number and the same rules.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ComponentSevenDayTitleItem : BaseComponentView
{
    public CButton btn_tag; //按钮
    public CSprite sp_select_icon;//选择Sprite
    public CLabel lbl_name; //显示第几天的字符
    public CSprite sp_tag_redPoint;//红点

    /// <summary>
    /// Day shown by this button; it is 0 until UpdateUI runs.
    /// </summary>
    public int curDayId = 0;  //当前的天数ID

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
        btn_tag.SetClickDelegate(BtnClickSelect);
    }

    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 20;
    }

    void BtnClickSelect(CButton resource)
    {
        int selectDayId = MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().curDayId;
        if (curDayId != selectDayId)
        {
            //得出类型TAB
            Dictionary<int, Dictionary<int, InsActTaskVo>> dic_InsTaskVo = SevenDayActivityData.Ins.dicInsTaskItem_Vo[curDayId];
            // Falls back to day*10+1 (31 for day 3), and uses the first key the dictionary
            // enumerates instead when there is one.
            int actTypePage = (curDayId * 10) + 1;
            foreach (var key in dic_InsTaskVo.Keys)
            {
                actTypePage = key;
                break;
            }
            MediatorManager.Ins.GetBaseMediator<SevenDayActivityMediator>().RefreshCurDayTypeUI(curDayId, actTypePage);
        }
    }

    public void UpdateUI(int day)
    {
        //更新显示字符
        curDayId = day;
        lbl_name.Text = Language.GetTextByLanguageId(19, Language.NumChangeToChinese(day.ToString()));
        //初始红点显示
        RefreshRedPointShow(day);
    }

    //TAB选中光效展示更新
    public void RefreshSelectIconShow(bool isShow)
    {
        sp_select_icon.SetActive(isShow);
    }


    //红点更新
    public void RefreshRedPointShow(int day)
    {
        bool isShow = false;
        // Days after curSevenDayDay, and days with no entry in the data, get no red point.
        if (day <= SevenDayActivityData.Ins.curSevenDayDay)  //天数的介绍的活动不显示红点
        {
            //判断有领奖红点

            if (SevenDayActivityData.Ins.dicInsTaskItem_Vo.ContainsKey(day))
            {
                Dictionary<int, Dictionary<int, InsActTaskVo>> dic_InsTaskVo = SevenDayActivityData.Ins.dicInsTaskItem_Vo[day];
                // Tab ids are built as day*10+i for i from 1 to the number of tabs, so day 2 with
                // three tabs checks 21, 22 and 23. Keys outside that run are not looked at.
                for (int i = 1; i <= dic_InsTaskVo.Count; ++i)
                {
                    int actTypePage = (day * 10) + i;
                    List<InsActTaskVo> voList = SevenDayActivityData.Ins.GetActivityTaskList(day, actTypePage);
                    //限时购买TAB 红点处理
                    if (voList.Count > 0 && voList[0].insideConfigVo != null)
                    {
                        string[] detailsStrArray = voList[0].insideConfigVo.details1.Split(';');
                        if (detailsStrArray != null && detailsStrArray.Length > 0)
                        {
                            int actTypeId = GameUtil.IntParse(detailsStrArray[0]);
                            // Limited-purchase tabs (type 15) are skipped, as in the tab item.
                            if (actTypeId == 15)//限购
                            {
                                continue;
                            }
                        }
                    }
                    for (int j = 0; j < voList.Count; j++)
                    {
                        if (voList[j].messageVo != null)
                        {
                            // The break leaves only the task loop, so later tabs are still
                            // scanned, but isShow cannot return to false.
                            if (voList[j].messageVo.receiveProgress != 1 && voList[j].messageVo.progress == 1)
                            {
                                isShow = true;
                                break;
                            }
                        }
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
