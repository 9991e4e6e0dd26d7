/*
 * Popup for one government-affairs event: it lists the event's costs and rewards and sends the
 * execution request. Open reads the current progress info from WorldData, and RefreshUI fills the
 * scroll list and stores the event id, city id, reward amount and started flag. BtnClickSure later
 * reuses those stored values. Cost checks are chained callbacks: first the required item, then
 * gold, and only the innermost callback sends SendExecGA, closes the popup and updates red points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AffairEventInfoMediator : BaseMediator
{
    private CLabel lbl_title_name;
    private CButton btn_close;

    private CScrollPanel spl_items;
    private CButton btn_sure;
    private CLabel lbl_btn_name;

    /// <summary>
    /// gaID, cityID and rewardNumber are set in RefreshUI and read back when the confirm button
    /// sends the request.
    /// </summary>
    private int gaID;
    private int cityID;
    private int rewardNumber;
    /// <summary>
    /// True when the event has already started. The confirm button is disabled, and BtnClickSure
    /// returns early.
    /// </summary>
    private bool isStartEvent;

    private GoveAffProgressInfoMessageVo curMessageVo;

    public AffairEventInfoMediator()
    {
    }

    public override void LoadWin()
    {
        LoadWinPrefab ("panel/slg/government_affairs/panel_affair_event_info");
    }

    protected override void GetCom()
    {
        lbl_title_name = panel.GetCom("(Label)lbl_title_name") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        lbl_btn_name = panel.GetCom("(Label)lbl_btn_name") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(34);
        SetMaskActive (true);
        // Clicking the mask, the close button or confirming all end in Close.
        maskView.btn_mask.SetClickDelegate(Close);
        btn_sure.SetClickDelegate(BtnClickSure);
        btn_close.SetClickDelegate(Close);
    }

    public override void InitFontSettingKorea ()
    {
        lbl_title_name.FontSize = 28;
        lbl_btn_name.FontSize = 28;
    }

    public override void Open()
    {
        base.Open();
        RefreshUI(WorldData.Ins.curAffPInfoMessageVo);
    }

    public void BtnClickSure(CButton source)
    {
        // Config 2605's parameter is the queue limit. Nothing is sent once affairQueueNumber
        // reaches it, and only a debug log is written.
        CurConfigConfigVo vo = ConfigManager.Ins.Get<CurConfigConfigVo>(2605);
        if (vo != null)
        {
            if (WorldData.Ins.affairQueueNumber < GameUtil.IntParse(vo.parameter))
            {
                if (isStartEvent)
                {
                    return;
                }
                EventConfigVo eventVo = ConfigManager.Ins.Get<EventConfigVo>(gaID);
                List<int> idList = eventVo.need_idList;
                List<int> numList = eventVo.need_numList;


                int goldCount = 0;
                int needCount = 0;
                int needID = 0;
                // Only the last matching entry of 1000003 or 1000002 sets needID and needCount.
                // The amount paired with 1000001 becomes goldCount, which is later checked as
                // Const.ITEM_GOLD.
                for (int i = 0; i < idList.Count; i++)
                {
                    if (idList[i] == 1000003 && idList[i] > 0)//开始政务
                    {
                        needCount = numList[i];
                        needID = 1000003;
                    }
                    else if (idList[i] == 1000001 && idList[i] > 0)
                    {
                        goldCount = numList[i];
                    }
                    else if (idList[i] == 1000002 && idList[i] > 0)
                    {
                        needCount = numList[i];
                        needID = 1000002;
                    }
                }
                // With no item cost and no gold cost, the request is sent straight away with no
                // consume check.
                if (needCount == 0 && goldCount == 0)
                {
                    WorldData.Ins.SendExecGA(gaID, cityID, rewardNumber, false);

                    Close();
                    RefreshRedPointShow(cityID);
                    return;
                }
                // The outer check covers the needID item. Its callback runs only when that check
                // passes, and from there either sends directly or chains the gold check.
                MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                {
                    if (goldCount <= 0)
                    {
                        WorldData.Ins.SendExecGA(gaID, cityID, rewardNumber, false);

                        Close();
                        RefreshRedPointShow(cityID);
                    }
                    else
                    {
                        // The gold prompt is tips entry 308 with "%s1" replaced by goldCount. If
                        // the tip entry is missing, the label stays empty.
                        string label = String.Empty;
                        if (eventVo.need_idList.Count > 0)
                        {
                            ItemConfigVo p_vo = ConfigManager.Ins.Get<ItemConfigVo>(eventVo.need_idList [0]);
                            TipsConfigVo tipsVo = ConfigManager.Ins.Get<TipsConfigVo>(308);

                            if (tipsVo != null)
                            {
                                label = tipsVo.text.Replace("%s1", goldCount.ToString());
                            }
                        }
                        // The request is sent only after the gold check passes, and it uses the
                        // rewardNumber picked when the popup was filled.
                        MediatorManager.Ins.CheckConsumeItemIsEnough(() =>
                        {
                            WorldData.Ins.SendExecGA(gaID, cityID, rewardNumber, false);


                            Close();
                            RefreshRedPointShow(cityID);
                        }, Const.ITEM_GOLD, goldCount, label, Language.GetTextByLanguageId(1116));
                    }
                }, needID, needCount);
            }
            else
            {
                Debug.Log("政务生产队列已满");
            }
        }
    }

    private void RefreshRedPointShow(int cityID)
    {
        RoleMessageVo role = RoleData.Ins.GetCurRole();
        if (role != null)
        {
            // Each camp has one city id here. Only a matching city clears the production button
            // and the world-map red point; other cities change nothing.
            if (role.camp == 1)
            {
                if (cityID == 101010)
                {
                    MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().RefreshBtnProduction(1, false);
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshRedPointShow(false);
                }
            }
            else if (role.camp == 2)
            {
                if (cityID == 201010)
                {
                    MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().RefreshBtnProduction(1, false);
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshRedPointShow(false);
                }
            }
            else if (role.camp == 3)
            {
                if (cityID == 301010)
                {
                    MediatorManager.Ins.GetBaseMediator<InteralRefreshMediator>().RefreshBtnProduction(1, false);
                    MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().RefreshRedPointShow(false);
                }
            }
        }
    }

    /// <summary>
    /// Resets the scroll list and rebuilds it in this order: cost rows, reward rows, then an
    /// optional extra row. A missing event config leaves the popup unchanged.
    /// </summary>
    private void RefreshUI(int gaID, int cityID, bool isStart)
    {
        isStartEvent = isStart;
        EventConfigVo vo = ConfigManager.Ins.Get<EventConfigVo>(gaID);
        if (vo != null)
        {
            this.gaID = gaID;
            this.cityID = cityID;

            lbl_title_name.Text = vo.name;
            spl_items.ClearItem();
            for (int i = 0; i < vo.need_idList.Count; i++)
            {
                AffairEventItemView item = spl_items.AddItem<AffairEventItemView>();
                item.RefreshUI(false, vo.need_idList[i], vo.need_numList[i]);
            }
            int type2 = vo.type2;
            // Types 2 and 3 show one reward row for reward_idList[0], whose amount is either fixed
            // or picked at random.
            if (type2 == 2 || type2 == 3)
            {
                System.Random rd = new System.Random();
                // Next excludes its upper bound, so pos is a valid index into reward_numList.
                int pos = rd.Next(0, vo.reward_numList.Count);
                    AffairEventItemView item = spl_items.AddItem<AffairEventItemView>();
                    // For a started event the amount comes from the town's affairVo, and
                    // rewardNumber keeps its earlier value.
                    if (isStartEvent)
                    {
                        TownVo town = WorldData.Ins.GetTownVo(cityID);
                        if (town != null && town.affairVo != null)
                        {
                            item.RefreshUI(true, vo.reward_idList[0], town.affairVo.rewardNumber, false, type2);
                        }
                    }
                    else
                    {
                        // The random amount shown is also stored, so the request sends what the
                        // player saw.
                        item.RefreshUI(true, vo.reward_idList[0], vo.reward_numList[pos], false, type2);
                        rewardNumber = vo.reward_numList[pos];
                    }

            }
            else
            {
                // Other types send a reward number of 0 and list every reward pair.
                rewardNumber = 0;
                for (int i = 0; i < vo.reward_idList.Count; i++)
                {
                    AffairEventItemView item = spl_items.AddItem<AffairEventItemView>();
                    item.RefreshUI(true, vo.reward_idList[i], vo.reward_numList[i]);
                }
            }

            lbl_btn_name.Text = vo.Button;
            // Types 1, 4 and 9 add one more row that passes type2 as the id with the final flag
            // set.
            if (vo.type2 == 1 || vo.type2 == 4 || vo.type2 == 9)
            {
                AffairEventItemView max = spl_items.AddItem<AffairEventItemView>();
                max.RefreshUI(true, vo.type2,0,true);
            }

            spl_items.Reposition(true);

            // A started event cannot be confirmed again.
            if (isStartEvent)
            {
                btn_sure.SetEnable(false);
            }
            else
            {
                btn_sure.SetEnable(true);
            }
        }
    }

    public void RefreshUI(GoveAffProgressInfoMessageVo info)
    {
        // Unpacks the progress message into the id, city and started flag used above.
        RefreshUI(info.gaId, info.cityId, info.isStart);
    }
}
