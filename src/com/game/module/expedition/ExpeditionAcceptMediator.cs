/*
 * Popup in which the player answers an incoming expedition challenge. It shows the challenger from
 * ExpeditionData.Ins.curExpedPlayerMessageVo, the fight rewards from field config 600001, the
 * challenger's team and a countdown, and lets the player accept or refuse. FirstOpen subscribes
 * UpdateCurExpedPlayer to both ExpeditionData update delegates, so any player or info update
 * redraws the window, and Update refreshes the countdown each frame while the window is
 * initialized and open. Accepting sends SendAgainstReq, and refusing sends SendRetreatReq after a
 * confirm popup; both send only while the shared info is in state 2. Opening this window closes
 * ExpeditionMediator, and an info update with state 0 closes this one.
 */
using System;
using UnityEngine;

public class ExpeditionAcceptMediator : BaseMediator
{
    private CSprite sp_reward_icon1;
    private CLabel lbl_reward1;
    private CSprite sp_reward_icon2;
    private CLabel lbl_reward2;
    private CLabel lbl_role_name;
    private CLabel lbl_win_num;
    private CLabel lbl_level;
    private CLabel lbl_battle_num;
    private CGameObject go_countDown_effect;
    private CButton btn_refuse;
    private CButton btn_accept;
    private CGrid grid_general;
    private CLabel lbl_countDown_time;
    private CLabel lbl_reward_tip;
    private CLabel lbl_title;
    private CLabel lbl_reward;
    private CLabel lbl_level_tip;
    private CLabel lbl_battle_numTip;
    private CLabel lbl_countDown;
    private CLabel lbl_second;
    private CLabel lbl_btn_refuse;
    private CLabel lbl_btn_accept;
    public override void LoadWin()
    {
        base.LoadWinPrefab("panel/slg/expedition/panel_expedition_accept");
    }
    protected override void GetCom()
    {
        this.sp_reward_icon1 = (this.panel.GetCom("(Sprite)sp_reward_icon1") as CSprite);
        this.lbl_reward1 = (this.panel.GetCom("(Label)lbl_reward1") as CLabel);
        this.sp_reward_icon2 = (this.panel.GetCom("(Sprite)sp_reward_icon2") as CSprite);
        this.lbl_reward2 = (this.panel.GetCom("(Label)lbl_reward2") as CLabel);
        this.lbl_role_name = (this.panel.GetCom("(Label)lbl_role_name") as CLabel);
        this.lbl_win_num = (this.panel.GetCom("(Label)lbl_win_num") as CLabel);
        this.lbl_level = (this.panel.GetCom("(Label)lbl_level") as CLabel);
        this.lbl_battle_num = (this.panel.GetCom("(Label)lbl_battle_num") as CLabel);
        this.go_countDown_effect = this.panel.GetCom("(GameObject)go_countDown_effect");
        this.btn_refuse = (this.panel.GetCom("(Button)btn_refuse") as CButton);
        this.btn_accept = (this.panel.GetCom("(Button)btn_accept") as CButton);
        this.grid_general = (this.panel.GetCom("(Grid)grid_general") as CGrid);
        this.lbl_countDown_time = (this.panel.GetCom("(Label)lbl_countDown_time") as CLabel);
        this.lbl_reward_tip = (this.panel.GetCom("(Label)lbl_reward_tip") as CLabel);
        this.lbl_title = (this.panel.GetCom("(Label)lbl_title") as CLabel);
        this.lbl_reward = (this.panel.GetCom("(Label)lbl_reward") as CLabel);
        this.lbl_level_tip = (this.panel.GetCom("(Label)lbl_level_tip") as CLabel);
        this.lbl_battle_numTip = (this.panel.GetCom("(Label)lbl_battle_numTip") as CLabel);
        this.lbl_countDown = (this.panel.GetCom("(Label)lbl_countDown") as CLabel);
        this.lbl_second = (this.panel.GetCom("(Label)lbl_second") as CLabel);
        this.lbl_btn_refuse = (this.panel.GetCom("(Label)lbl_btn_refuse") as CLabel);
        this.lbl_btn_accept = (this.panel.GetCom("(Label)lbl_btn_accept") as CLabel);
    }
    protected override void Init()
    {
        // Init looks up the widgets itself, because the click bindings and texts below need them.
        this.GetCom();
        this.SetFix(90);
        this.btn_accept.SetClickDelegate(new ClickDelegate(this.BtnClickAccept));
        this.btn_refuse.SetClickDelegate(new ClickDelegate(this.BtnClickRefuse));
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanqipiaodong_001", this.go_countDown_effect.tf, this.btn_accept.GetWidget(), 0f, true);
        this.lbl_title.Text = Language.GetTextByLanguageId(1059);
        this.lbl_reward.Text = Language.GetTextByLanguageId(1060);
        this.lbl_level_tip.Text = Language.GetTextByLanguageId(166) + ":";
        this.lbl_battle_numTip.Text = Language.GetTextByLanguageId(168) + ":";
        this.lbl_countDown.Text = Language.GetTextByLanguageId(1003);
        this.lbl_second.Text = Language.GetTextByLanguageId(255);
        this.lbl_btn_refuse.Text = Language.GetTextByLanguageId(1061);
        this.lbl_btn_accept.Text = Language.GetTextByLanguageId(1062);
    }
    public override void InitFontSettingKorea()
    {
        this.lbl_title.FontSize = 30;
        this.lbl_reward.FontSize = 24;
        this.lbl_reward1.FontSize = 20;
        this.lbl_reward2.FontSize = 20;
        this.lbl_reward_tip.FontSize = 18;
        this.lbl_role_name.FontSize = 20;
        this.lbl_win_num.FontSize = 20;
        this.lbl_level_tip.FontSize = 24;
        this.lbl_level.FontSize = 20;
        this.lbl_battle_numTip.FontSize = 24;
        this.lbl_battle_num.FontSize = 20;
        this.lbl_countDown.FontSize = 24;
        this.lbl_second.FontSize = 24;
        this.lbl_countDown_time.FontSize = 18;
        this.lbl_btn_refuse.FontSize = 26;
        this.lbl_btn_accept.FontSize = 26;
    }
    /// <summary>
    /// Player updates and info updates both go to the same full redraw, and a first draw runs at
    /// once.
    /// </summary>
    protected override void FirstOpen()
    {
        ExpeditionData.Ins.updateCurExpedPlayerDelegate += new Action(this.UpdateCurExpedPlayer);
        ExpeditionData.Ins.updateExpedInfoDelegate += new Action(this.UpdateCurExpedPlayer);
        this.UpdateCurExpedPlayer();
    }
    public override void Open()
    {
        base.Open();
        // The expedition list window is closed so that it is not shown alongside this popup.
        if (MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<ExpeditionMediator>().Close(null);
        }
    }
    public override void Update(float deltaTime)
    {
        // The countdown is skipped until Init has run and while the window is closed.
        if (!this.isInit)
        {
            return;
        }
        if (!this.IsOpen)
        {
            return;
        }
        this.RefreshCountDownTime();
    }
    private void BtnClickAccept(CButton resource)
    {
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        // The accept is sent only while the player's expedition info is in state 2.
        if (curExpedInfoMessageVo != null && curExpedInfoMessageVo.state == 2)
        {
            ExpeditionData.Ins.SendAgainstReq();
        }
    }
    private void BtnClickRefuse(CButton resource)
    {
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (curExpedInfoMessageVo != null)
        {
            // The penalty text comes from the config row for the current victory count. Text 89 is
            // formatted with its decrease value, and RefuseSure runs on confirm. With no info or
            // no matching row, the click does nothing.
            ExpeditionConfigVo expeditionConfigVo = ConfigManager.Ins.Get<ExpeditionConfigVo>(curExpedInfoMessageVo.victorycount);
            if (expeditionConfigVo != null)
            {
                string content = Language.GetTextByLanguageId(89, expeditionConfigVo.decrease);
                MediatorManager.Ins.OpenPopUpMediatorTwo(content, new VoidDelegate(this.RefuseSure), Language.GetTextByLanguageId(90));
            }
        }
    }
    private void RefuseSure()
    {
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        // The state is checked again at confirm time, so a retreat is sent only if the info is
        // still in state 2 when the player confirms.
        if (curExpedInfoMessageVo != null && curExpedInfoMessageVo.state == 2)
        {
            ExpeditionData.Ins.SendRetreatReq();
        }
    }
    private void UpdateCurExpedPlayer()
    {
        ExpedPlayerMessageVo curExpedPlayerMessageVo = ExpeditionData.Ins.curExpedPlayerMessageVo;
        // With no challenger stored, nothing is redrawn, including the buttons and the team grid.
        if (curExpedPlayerMessageVo == null)
        {
            return;
        }
        this.lbl_role_name.Text = curExpedPlayerMessageVo.name;
        // Text 91 is appended directly to the win count with no separator.
        this.lbl_win_num.Text = curExpedPlayerMessageVo.winCount + Language.GetTextByLanguageId(91);
        this.lbl_level.Text = curExpedPlayerMessageVo.level.ToString();
        this.lbl_battle_num.Text = curExpedPlayerMessageVo.fp.ToString();
        ExpeditionFieldConfigVo expeditionFieldConfigVo = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
        if (expeditionFieldConfigVo != null)
        {
            // fightreward is expected as "id|num;id|num". For example, "100|5;200|3" gives item
            // 100 × 5 and item 200 × 3. Any other number of ';' parts leaves both rewards
            // untouched, and each part must hold a '|' followed by a value, or indexing [1]
            // throws.
            string[] array = expeditionFieldConfigVo.fightreward.Split(new char[]
            {
                ';'
            });
            if (array.Length == 2)
            {
                int rewardItemId1 = GameUtil.IntParse(array[0].Split(new char[]
                {
                    '|'
                })[0]);
                int rewardNum1 = GameUtil.IntParse(array[0].Split(new char[]
                {
                    '|'
                })[1]);
                int rewardItemId2 = GameUtil.IntParse(array[1].Split(new char[]
                {
                    '|'
                })[0]);
                int rewardNum2 = GameUtil.IntParse(array[1].Split(new char[]
                {
                    '|'
                })[1]);
                ItemConfigVo itemConfigVoById = ConfigManager.Ins.Get<ItemConfigVo>(rewardItemId1);
                if (itemConfigVoById != null)
                {
                    this.sp_reward_icon1.SetSpriteName(itemConfigVoById.icon);
                    bool hasExpeditionStrategicBookRewardTech = BuildingTechnologyData.Ins.HasExpeditionStrategicBookRewardTech;
                    // Reward 1 is scaled by the technology multiplier only when the technology is
                    // owned and the challenger's level reaches the required level; 5 × 1.5 shows
                    // "7.5". Unlike the opponent card, technologyRewardMui is not applied here.
                    if (hasExpeditionStrategicBookRewardTech)
                    {
                        int expeditionStrategicBookRewardPlayerLevel = BuildingTechnologyData.Ins.ExpeditionStrategicBookRewardPlayerLevel;
                        float expeditionStrategicBookRewardMultiplying = BuildingTechnologyData.Ins.ExpeditionStrategicBookRewardMultiplying;
                        if (curExpedPlayerMessageVo.level >= expeditionStrategicBookRewardPlayerLevel)
                        {
                            this.lbl_reward1.Text = (rewardNum1 * expeditionStrategicBookRewardMultiplying).ToString();
                        }
                        else
                        {
                            this.lbl_reward1.Text = rewardNum1.ToString();
                        }
                    }
                    else
                    {
                        this.lbl_reward1.Text = rewardNum1.ToString();
                    }
                }
                // Reward 2 always shows its plain configured amount.
                itemConfigVoById = ConfigManager.Ins.Get<ItemConfigVo>(rewardItemId2);
                if (itemConfigVoById != null)
                {
                    this.sp_reward_icon2.SetSpriteName(itemConfigVoById.icon);
                    this.lbl_reward2.Text = rewardNum2.ToString();
                }
            }
        }
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (curExpedInfoMessageVo != null)
        {
            // State 0 closes the window. State 4 shows the countdown effect and disables both
            // buttons, and state 2 hides the effect and enables them. Other states leave the
            // buttons as they were.
            if (curExpedInfoMessageVo.state == 0)
            {
                this.Close(null);
            }
            else
            {
                if (curExpedInfoMessageVo.state == 4)
                {
                    this.go_countDown_effect.SetActive(true);
                    this.btn_accept.SetEnable(false);
                    this.btn_refuse.SetEnable(false);
                }
                else
                {
                    if (curExpedInfoMessageVo.state == 2)
                    {
                        this.go_countDown_effect.SetActive(false);
                        this.btn_accept.SetEnable(true);
                        this.btn_refuse.SetEnable(true);
                    }
                }
            }
            if (expeditionFieldConfigVo != null)
            {
                // Once againstCount reaches the configured limit, the reward 1 icon is hidden and
                // the reward tip is shown in its place.
                if (curExpedInfoMessageVo.againstCount >= expeditionFieldConfigVo.limit)
                {
                    this.sp_reward_icon1.SetActive(false);
                    this.lbl_reward_tip.SetActive(true);
                }
                else
                {
                    this.sp_reward_icon1.SetActive(true);
                    this.lbl_reward_tip.SetActive(false);
                }
            }
        }
        // The team grid is rebuilt from scratch on every redraw: one portrait per team entry, then
        // a reposition.
        this.grid_general.ClearItem();
        for (int i = 0; i < curExpedPlayerMessageVo.team.Count; i++)
        {
            ComponentGeneralPortraitView portraitView = this.grid_general.AddItem<ComponentGeneralPortraitView>();
            portraitView.generalDetailMessageVo = curExpedPlayerMessageVo.team[i];
            portraitView.UpdateData();
        }
        this.grid_general.Reposition();
    }
    public void RefreshCountDownTime()
    {
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        // The countdown runs only in states 4 and 2, which are the states in which
        // UpdateCurExpedPlayer shows this window's buttons or effect.
        if (curExpedInfoMessageVo.state == 4 || curExpedInfoMessageVo.state == 2)
        {
            ExpeditionFieldConfigVo expeditionFieldConfigVo = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
            if (expeditionFieldConfigVo != null)
            {
                // The deadline is stateChangeTime plus the field config's lasttime in seconds.
                int deltaTime = WorldData.Ins.GetDeltaTime(curExpedInfoMessageVo.stateChangeTime.AddSeconds((double)expeditionFieldConfigVo.lasttime));
                this.lbl_countDown_time.Text = GameUtil.GetTimeStringFilterHourMin(deltaTime);
            }
        }
    }
}
