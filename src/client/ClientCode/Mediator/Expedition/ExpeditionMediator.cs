/*
 * Drives the expedition window: five reusable target views in a scroll panel, a charge progress
 * bar, the win count and the army limit. FirstOpen subscribes to ExpeditionData's info and player
 * delegates, and both refresh paths redraw the targets from ExpeditionData's player dictionary.
 * Each frame, Update ticks the target countdowns. While the info is in the init state with no
 * charges, it also advances progress locally, one step every increasespeed seconds, until progress
 * reaches maxProgress. That point adds charges and enables the challenge buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionMediator : BaseMediator
{
    //UI声明
    CButton btn_close;                      //关闭ui按钮
    CLabel lbl_inBattleDownNumTip;          //可出战兵力文本
    CLabel lbl_inBattleDownNum;             //可出战兵力数字
    CProgressBar pb_challenge_hp;           //可挑战次数进度条
    CLabel lbl_challenge_txt;               //可挑战次数文本
    CButton btn_change;                     //换一批按钮
    CLabel lbl_btn_change;                  //换一批按钮文本
    CLabel lbl_win_num;                     //胜利次数数字
    CLabel lbl_win_tip;                     //胜利次数文本
    CScrollPanel spl_items;                 //挑战目标ui

    CLabel lbl_title;
    CLabel lbl_tip;

    /// <summary>
    /// Time.time of the last local progress step. It starts at 0, so the first step comes once
    /// Time.time passes increasespeed.
    /// </summary>
    float lastTextStartTime = 0;
    /// <summary>
    /// Keyed 1 to 5 by slot position, not by player or role id.
    /// </summary>
    Dictionary<long, ComponentExpeditionView> dicExpeditionItem = new Dictionary<long, ComponentExpeditionView>();   //远征目标ui

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/expedition/panel_expedition");
    }

    protected override void GetCom()
    {
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
        lbl_inBattleDownNumTip = panel.GetCom("(Label)lbl_inBattleDownNumTip") as CLabel;
        lbl_inBattleDownNum = panel.GetCom("(Label)lbl_inBattleDownNum") as CLabel;
        pb_challenge_hp = panel.GetCom("(ProgressBar)pb_challenge_hp") as CProgressBar;
        lbl_challenge_txt = panel.GetCom("(Label)lbl_challenge_txt") as CLabel;
        btn_change = panel.GetCom("(Button)btn_change") as CButton;
        lbl_btn_change = panel.GetCom("(Label)lbl_btn_change") as CLabel;
        lbl_win_num = panel.GetCom("(Label)lbl_win_num") as CLabel;
        lbl_win_tip = panel.GetCom("(Label)lbl_win_tip") as CLabel;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
    }

    /// <summary>
    /// GetCom must run first, because every later line here uses the fields it fills.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(88);
        btn_close.SetClickDelegate(Close);
        btn_change.SetClickDelegate(BtnClickChangeAnother);

        InitExpedtionItemsUI();

        lbl_title.Text = Language.GetTextByLanguageId(1010);
        lbl_tip.Text = Language.GetTextByLanguageId(1011);
        lbl_win_tip.Text = Language.GetTextByLanguageId(91);
        lbl_inBattleDownNumTip.Text = Language.GetTextByLanguageId(1012);
        lbl_btn_change.Text = Language.GetTextByLanguageId(1013);
    }

    /// <summary>
    /// Subscribes once, then draws the current info. It expects curExpedInfoMessageVo to be set
    /// already, because UpdateExpedInfo reads it without a null check.
    /// </summary>
    protected override void FirstOpen()
    {
        ExpeditionData.Ins.updateExpedInfoDelegate += UpdateExpedInfo;
        ExpeditionData.Ins.updateExpedPlayerDelegate += UpdateExpedPlayers;

        UpdateExpedInfo();
        ExpedInfoMessageVo curMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        SetExpedProgress(curMessageVo);
    }

    public override void InitFontSettingEnglish()
    {
        base.InitFontSettingEnglish();
    }

    public override void InitFontSettingKorea()
    {
        lbl_title.FontSize = 43;
        lbl_inBattleDownNumTip.FontSize = 20;
        lbl_inBattleDownNum.FontSize = 18;
        lbl_challenge_txt.FontSize = 18;
        lbl_tip.FontSize = 20;
        lbl_btn_change.FontSize = 24;
        lbl_win_num.FontSize = 24;
        lbl_win_tip.FontSize = 34;
    }

    /// <summary>
    /// Asks the server for a new target list unless the info is in the away, defBeChallenge or win
    /// state. With no info stored, nothing is requested.
    /// </summary>
    public override void Open()
    {
        base.Open();
        ExpedInfoMessageVo expedInfo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (expedInfo != null)
        {
            if (expedInfo.state == (int)EExpeditionState.away ||
                expedInfo.state == (int)EExpeditionState.defBeChallenge ||
                expedInfo.state == (int)EExpeditionState.win)
            {
                LogUtil.Log_chq("已经开启了挑战状态");
            }
            else
            {
                ExpeditionData.Ins.SendGetCanAtkPlayersReq();
            }
        }
    }

    /// <summary>
    /// Runs every frame. Each target view refreshes its countdown, then local progress may advance.
    /// </summary>
    public override void Update(float deltaTime)
    {
        foreach (ComponentExpeditionView item in dicExpeditionItem.Values)
        {
            item.RefreshCountDownTime();
        }

        RefreshExpedProgress();
    }

    /// <summary>
    /// Uses the same state check as Open. The blocked case shows a tip to the player instead of
    /// only logging, and with no info stored the click does nothing.
    /// </summary>
    private void BtnClickChangeAnother(CButton resource)
    {
        //假如此时已经开启了应战状态，则不允许换
        ExpedInfoMessageVo expedInfo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (expedInfo != null)
        {
            if (expedInfo.state == (int)EExpeditionState.away ||
           expedInfo.state == (int)EExpeditionState.defBeChallenge ||
           expedInfo.state == (int)EExpeditionState.win)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(1167));//"远征状态下不能换一批"
            }
            else
            {
                ExpeditionData.Ins.SendGetCanAtkPlayersReq();
            }
        }

    }

    /// <summary>
    /// Always creates five hidden views. UpdateExpedPlayers fills them in the dictionary's
    /// enumeration order.
    /// </summary>
    private void InitExpedtionItemsUI()
    {
        dicExpeditionItem.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items go
        for (int i = 1; i <= 5; i++)
        {
            ComponentExpeditionView item = spl_items.AddItem<ComponentExpeditionView>();
            dicExpeditionItem.Add(i, item);
            item.SetActive(false);
        }
        spl_items.Reposition();
    }

    //更新远征信息
    private void UpdateExpedInfo()
    {
        // canexpedcount picks the display. 0 shows progress as a percentage: progress 30 of 120
        // gives (int)25.0, which is "25%", and a bar at 0.25. 1 shows a text label with a full
        // bar, and 2 shows "X2". Any other value is logged and the label is left unchanged.
        ExpedInfoMessageVo messageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (messageVo.canexpedcount == 0)
        {
            string progressStr = (int)((float)messageVo.progress / messageVo.maxProgress * 100) + "%";
            lbl_challenge_txt.Text = progressStr;
            float value = (float)messageVo.progress / messageVo.maxProgress;
            pb_challenge_hp.SetValue(value);
        }
        else if (messageVo.canexpedcount == 1)
        {
            lbl_challenge_txt.Text = Language.GetTextByLanguageId(93);
            pb_challenge_hp.SetValue(1);
        }
        else if (messageVo.canexpedcount == 2)
        {
            lbl_challenge_txt.Text = "X2";
            pb_challenge_hp.SetValue(1);
        }
        else
        {
            LogUtil.LogError_sys("可远征次数出错count：" + messageVo.canexpedcount, false);
        }

        lbl_win_num.Text = messageVo.victorycount.ToString();
        // The army limit is looked up by victory count. When no config row exists for that count,
        // the label falls back to 50.
        ExpeditionConfigVo config = ConfigManager.Ins.Get<ExpeditionConfigVo>(messageVo.victorycount);
        if (config != null)
        {
            lbl_inBattleDownNum.Text = config.army_limit.ToString();
        }
        else
        {
            lbl_inBattleDownNum.Text = "50";
        }

        // Also redraws the targets, so every info update refreshes the target slots.
        UpdateExpedPlayers();
    }

    //更新VS面板敌人
    private void UpdateExpedPlayers()
    {
        // Hides every slot first, so slots left over from a longer previous list go blank.
        foreach (ComponentExpeditionView item in dicExpeditionItem.Values)
        {
            item.SetActive(false);
        }
        // i counts slots 1 to 5 alongside the dictionary's order. Players past the fifth fail the
        // ContainsKey check and are not shown.
        int i = 1;
        foreach (ExpedPlayerMessageVo expedPlayer in ExpeditionData.Ins.dicExpedPlayer_Vo.Values)
        {
            if (dicExpeditionItem.ContainsKey(i))
            {
                dicExpeditionItem[i].UpdateUI(expedPlayer);
                dicExpeditionItem[i].SetActive(true);
            }
            i++;
        }
    }

    private void RefreshExpedProgress()
    {
        ExpedInfoMessageVo curExpedInfo = ExpeditionData.Ins.curExpedInfoMessageVo;

        // Ticks only while canexpedcount is 0, the state is init and increasespeed is nonzero. For
        // example, an increasespeed of 2 adds one progress roughly every 2 seconds. The increment
        // changes the stored info object itself.
        if (curExpedInfo != null && curExpedInfo.canexpedcount == 0 && curExpedInfo.state == (int)EExpeditionState.init && curExpedInfo.increasespeed != 0)
        {
            if (Time.time - lastTextStartTime > curExpedInfo.increasespeed)
            {
                lastTextStartTime = Time.time;
                curExpedInfo.progress++;
                SetExpedProgress(curExpedInfo);
            }
        }
    }

    /// <summary>
    /// Below maxProgress, it shows the percentage in this window and on the menu. At exactly
    /// maxProgress, it shows the full label, enables every challenge button and adds
    /// BuildingTechnologyData.Ins.ExpeditionCount to canexpedcount. Once canexpedcount is nonzero,
    /// neither this method nor RefreshExpedProgress advances progress again.
    /// </summary>
    private void SetExpedProgress(ExpedInfoMessageVo curExpedInfo)
    {
        if (curExpedInfo != null && curExpedInfo.state == (int)EExpeditionState.init && curExpedInfo.canexpedcount == 0)
        {
            if (curExpedInfo.progress < curExpedInfo.maxProgress)
            {
                string progressStr = (int)((float)curExpedInfo.progress / curExpedInfo.maxProgress * 100) + "%";
                lbl_challenge_txt.Text = progressStr;
                float value = (float)curExpedInfo.progress / curExpedInfo.maxProgress;
                pb_challenge_hp.SetValue(value);
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().RefreshExpProgressShow(progressStr);
            }
            else if (curExpedInfo.progress == curExpedInfo.maxProgress)
            {
                lbl_challenge_txt.Text = Language.GetTextByLanguageId(93);
                float value = (float)curExpedInfo.progress / curExpedInfo.maxProgress;
                pb_challenge_hp.SetValue(value);

                foreach (ComponentExpeditionView item in dicExpeditionItem.Values)
                {
                    item.btn_challenge.SetEnable(true);
                }
                curExpedInfo.canexpedcount = curExpedInfo.canexpedcount + BuildingTechnologyData.Ins.ExpeditionCount;
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().RefreshExpeditionState();
                MediatorManager.Ins.GetBaseMediator<MenuMediator>().RefreshExpProgressShow(Language.GetTextByLanguageId(93));
            }

        }
    }
}
