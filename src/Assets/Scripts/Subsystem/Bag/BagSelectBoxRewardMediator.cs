/*
 * Runs the pick-one reward window for a selectable box. RefreshItemList reads the box's item
 * config, opens the window and fills one reward entry per listed reward. When an entry is clicked,
 * it clears all entries through RefreshSelectIconShow, then marks itself and stores its index in
 * BagData.Ins.selectBoxRewardId. The confirm button sends the open request with the box id and
 * that index, and closing resets the index to -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BagSelectBoxRewardMediator:BaseMediator
{
    private CButton btn_close;
    private CScrollPanel spl_item;
    private CButton btn_sure;
    private int curBoxId;
    /// <summary>
    /// Reward entries keyed by their position in the config lists; rebuilt on each RefreshItemList.
    /// </summary>
    Dictionary<int, ComponentSelectRewardItem> dicSelectRewardItem = new Dictionary<int, ComponentSelectRewardItem>();
    CLabel tip;
    CLabel lbl_btn_use;
    CLabel title;

    public BagSelectBoxRewardMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/bag/panel_select_box_reward");
    }

    protected override void GetCom()
    {
        btn_close = this.panel.GetCom("(Button)btn_close") as CButton;
        spl_item = this.panel.GetCom("(ScrollPanel)spl_item") as CScrollPanel;
        btn_sure = this.panel.GetCom("(Button)btn_sure") as CButton;
        tip = panel.GetCom("(Label)tip") as CLabel;
        lbl_btn_use = panel.GetCom("(Label)lbl_btn_use") as CLabel;
        title = panel.GetCom("(Label)title") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(38);
        InitDefaultLabel();
        btn_close.SetClickDelegate(BtnClickClose);
        btn_sure.SetClickDelegate(BtnClickSure);
    }

    protected override void FirstOpen()
    {

    }

    public override void Open()
    {
        base.Open();
    }

    void BtnClickSure(CButton resource)
    {
        // -1 means no entry is chosen, so a tip text is shown instead of sending.
        if (BagData.Ins.selectBoxRewardId != -1)
        {
            BagData.Ins.SendOpenTreasureChestsReq(curBoxId, BagData.Ins.selectBoxRewardId);
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(79));
        }
    }

    public void BtnClickClose(CButton resource)
    {
        Close();
        // Reset after closing so the next box opened does not reuse the earlier choice.
        BagData.Ins.selectBoxRewardId = -1;
    }

    void InitDefaultLabel()
    {
        tip.Text = Language.GetTextByLanguageId(1097);
        lbl_btn_use.Text = Language.GetTextByLanguageId(1558);
        title.Text = Language.GetTextByLanguageId(1557);
    }

    public void RefreshItemList(int itemId)
    {
        // Unknown item ids do nothing; the window is not even opened.
        ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(itemId);
        if (itemConfigVo != null)
        {
            Open();
            curBoxId = itemId;
            spl_item.ClearItem();
            dicSelectRewardItem.Clear();
            // param1 and param2 are parallel ';'-separated lists. For param1 "A;B" and param2
            // "5;10", two entries are made: index 0 shows A with count 5 and index 1 shows B with
            // 10. Lists of different length leave the view empty after the clear.
            string[] param1 = itemConfigVo.param1.Split(';');
            string[] param2 = itemConfigVo.param2.Split(';');
            if (param1.Length == param2.Length)
            {
                // Up to four entries are centred at the origin; more are laid out from the top
                // left, shifted to x = -309.
                if (param1.Length <= 4)
                {
                    Transform offset = spl_item.Go.transform.Find("offset");
                    offset.GetComponent<UIGrid>().pivot = UIWidget.Pivot.Center;
                    offset.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    Transform offset = spl_item.Go.transform.Find("offset");
                    offset.GetComponent<UIGrid>().pivot = UIWidget.Pivot.TopLeft;
                    offset.localPosition = new Vector3(-309, 0, 0);
                }

                for (int i = 0; i < param1.Length; i++)
                {
                    ComponentSelectRewardItem componentSelectRewardItem = spl_item.AddItem<ComponentSelectRewardItem>();
                    componentSelectRewardItem.RefreshUI(GameUtil.IntParse(param1[i]), GameUtil.IntParse(param2[i]), i);
                    dicSelectRewardItem.Add(i, componentSelectRewardItem);
                }
                spl_item.Reposition(true);
            }
        }
    }

    public void RefreshSelectIconShow()
    {
        foreach (var data in dicSelectRewardItem.Values)
        {
            data.RefreshSelectIcon(false);
        }
    }
}
