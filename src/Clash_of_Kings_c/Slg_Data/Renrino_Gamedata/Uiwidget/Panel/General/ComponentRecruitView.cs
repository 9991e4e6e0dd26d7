/// <summary>
/// Shows a panel for the recruit item that is currently selected. The panel either describes a
/// general, with its stats, skill, coin-investment progress and gift button, or falls back to an
/// explanation text. ShowSelectedGeneralInfo looks up the selection through RecruitMediator, then
/// reads static stats from LeaderConfigVo and live progress from RecruitData. CheckGiftEnough picks
/// which gift item the gift button uses and hands its id back through a ref parameter. GiftRecruit
/// and CoinRecruit run after a gift or coin investment: they play feedback on the matching recruit
/// card, show the added-progress tip, and then call ShowSelectedGeneralInfo to redraw the panel.
/// </summary>
public class SelectedGeneralViewInfo : BaseComponentView
{
    public CGameObject go_general; //已选中的武将部分
    public CLabel lbl_general_name; //武将名
    public CLabel lbl_general_atk; //攻击
    public CLabel lbl_general_def; //防御
    public CLabel lbl_general_hp; //体力
    public CLabel lbl_general_command; //统率
    public CLabel lbl_general_skill_desc; //技能简介
    public CProgressBar pb_general_progress;//武将进度
    public CLabel lbl_general_progress; //武将进度
    public CButton btn_general_gift; //赠送礼物按钮
    public CSprite sp_general_gift_icon; //赠送礼物按钮上的图标
    public CLabel lbl_general_gift_num; //赠送礼物的数量
    public CButton btn_general_invest; //投入铜币按钮

    public CGameObject go_explain; //解释介绍
    public CLabel lbl_explain; //解释介绍

    public CLabel lbl_atk;
    public CLabel lbl_def;
    public CLabel lbl_hp;
    public CLabel lbl_command;
    public CLabel lbl_skill;
    public CLabel lbl_love;
    public CLabel lbl_send_gift;
    public CLabel lbl_invest;


    public SelectedGeneralViewInfo()
        : base()
    {

    }

    /// <summary>
    /// Each control is looked up by a "(Type)name" key. Because the cast uses "as", a control whose
    /// type differs from the key gives null instead of throwing.
    /// </summary>
    protected override void GetCom()
    {
        this.go_general = panel.GetCom("(GameObject)go_general");
        this.lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
        this.lbl_general_atk = panel.GetCom("(Label)lbl_general_atk") as CLabel;
        this.lbl_general_def = panel.GetCom("(Label)lbl_general_def") as CLabel;
        this.lbl_general_hp = panel.GetCom("(Label)lbl_general_hp") as CLabel;
        this.lbl_general_command = panel.GetCom("(Label)lbl_general_command") as CLabel;
        this.lbl_general_skill_desc = panel.GetCom("(Label)lbl_general_skill_desc") as CLabel;
        this.pb_general_progress = panel.GetCom("(ProgressBar)pb_general_progress") as CProgressBar;

        this.lbl_general_progress = panel.GetCom("(Label)lbl_general_progress") as CLabel;
        this.btn_general_gift = panel.GetCom("(Button)btn_general_gift") as CButton;
        this.sp_general_gift_icon = panel.GetCom("(Sprite)sp_general_gift_icon") as CSprite;
        this.lbl_general_gift_num = panel.GetCom("(Label)lbl_general_gift_num") as CLabel;
        this.btn_general_invest = panel.GetCom("(Button)btn_general_invest") as CButton;

        this.go_explain = panel.GetCom("(GameObject)go_explain");
        this.lbl_explain = panel.GetCom("(Label)lbl_explain") as CLabel;

        this.lbl_atk = this.panel.GetCom("(Label)lbl_atk") as CLabel;
        this.lbl_def = this.panel.GetCom("(Label)lbl_def") as CLabel;
        this.lbl_hp = this.panel.GetCom("(Label)lbl_hp") as CLabel;
        this.lbl_command = this.panel.GetCom("(Label)lbl_command") as CLabel;
        this.lbl_skill = this.panel.GetCom("(Label)lbl_skill") as CLabel;
        this.lbl_love = this.panel.GetCom("(Label)lbl_love") as CLabel;
        this.lbl_send_gift = this.panel.GetCom("(Label)lbl_send_gift") as CLabel;
        this.lbl_invest = this.panel.GetCom("(Label)lbl_invest") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        // The static captions are filled once, right after the base initialization. They are not
        // refreshed when the selection changes.
        base.Init(panel);
        this.InitAllStaticLabel();
    }

    public override void InitFontSettingKorea()
    {
        // Six of the eight caption labels are set to size 20. lbl_skill and lbl_love keep their
        // prefab size.
        this.lbl_invest.FontSize = 20;
        this.lbl_send_gift.FontSize = 20;
        this.lbl_atk.FontSize = 20;
        this.lbl_def.FontSize = 20;
        this.lbl_command.FontSize = 20;
        this.lbl_hp.FontSize = 20;
    }

    //初始化静态文字
    private void InitAllStaticLabel()
    {
        // Each caption comes from a language id, so the text follows the active language.
        this.lbl_atk.Text = Language.GetTextByLanguageId(671);
        this.lbl_def.Text = Language.GetTextByLanguageId(672);
        this.lbl_hp.Text = Language.GetTextByLanguageId(673);
        this.lbl_command.Text = Language.GetTextByLanguageId(694);
        this.lbl_skill.Text = Language.GetTextByLanguageId(1506);
        this.lbl_love.Text = Language.GetTextByLanguageId(1503);
        this.lbl_send_gift.Text = Language.GetTextByLanguageId(1504);
        this.lbl_invest.Text = Language.GetTextByLanguageId(1505);
    }

    //展示选中的武将信息
    public void ShowSelectedGeneralInfo()
    {
        // Nothing changes until the pub is built, or if the explain group was never found. In that
        // case both groups keep whatever visibility they had.
        if (!BuildingData.Ins.IsPubBuilt())
        {
            return;
        }

        if (go_explain == null)
        {
            return;
        }

        // The explanation is the default state. The general group only replaces it when every
        // lookup below succeeds.
        this.go_explain.SetActive(true);
        this.go_general.SetActive(false);

        ComponentRecruitView selectedView = MediatorManager.Ins.GetBaseMediator<RecruitMediator>().GetSelectView();
        // Only an item of itemType 2 is treated as a general. Any other selection, or no selection
        // at all, leaves the explanation visible.
        if (selectedView != null
            && selectedView.recruitItemInfo != null
            && selectedView.recruitItemInfo.itemType == 2)
        {
            LeaderConfigVo leaderConfig = ConfigManager.Ins.Get<LeaderConfigVo>(selectedView.recruitItemInfo.itemId);
            if (leaderConfig != null)
            {
                //因为选中是message中的武将所以这里从message读取
                RecruitGeneralInfoMessageVo recruitGeneralInfo = RecruitData.Ins.GetRecruitGeneralInfo(selectedView.recruitItemInfo.itemId);
                // The config supplies the fixed stats, while this message supplies the live coin
                // totals. Both must exist before the general group is shown.
                if (recruitGeneralInfo != null)
                {
                    go_general.SetActive(true);
                    go_explain.SetActive(false);

                    this.lbl_general_name.Text = leaderConfig.name;
                    this.lbl_general_atk.Text = leaderConfig.atk.ToString();
                    this.lbl_general_def.Text = leaderConfig.def.ToString();
                    this.lbl_general_hp.Text = leaderConfig.hp.ToString();
                    this.lbl_general_command.Text = leaderConfig.commander.ToString();
                    this.lbl_general_skill_desc.Text = leaderConfig.skill_desc;

                    // The fraction is computed in float. For example, costCoin 250 and needCoin
                    // 1000 set the bar to 0.25. A needCoin of 0 would give Infinity or NaN.
                    float progress = (float)recruitGeneralInfo.costCoin / recruitGeneralInfo.needCoin;
                    this.pb_general_progress.SetValue(progress);
                    // The label shows both totals as "spent/needed", each formatted by
                    // GetBigValueString, so 250 and 1000 read as "250/1000" or in that method's
                    // shortened form.
                    this.lbl_general_progress.Text = Language.GetBigValueString(recruitGeneralInfo.costCoin) + "/" + Language.GetBigValueString(recruitGeneralInfo.needCoin);


                    // Banquet counts are refreshed every time a general is drawn, so they stay in
                    // step with the progress shown.
                    MediatorManager.Ins.GetBaseMediator<RecruitMediator>().ShowBanquetTimes();
                }
                else
                {
                    // The missing-message error is logged only when the item also carries no
                    // general object. When it does carry one, the panel silently stays on the
                    // explanation.
                    if(selectedView.recruitItemInfo.general==null)
                    LogUtil.Log_lj("<color=red>招募武将信息展示 GeneralRecruitInfoMessageVo 未找到：leaderId = "
                        + selectedView.recruitItemInfo.itemId + "</color>");
                }
            }
            else
            {
                // Without a leader config, nothing can be drawn, so the id is logged and the
                // explanation stays visible.
                LogUtil.Log_lj("<color=red>招募武将信息展示 LeaderConfigVo 未找到：leaderId = "
                   + selectedView.recruitItemInfo.itemId + "</color>");
            }
        }
    }

    //检查赠品是否充足
    public void CheckGiftEnough(ref int giftItemId)
    {
        //检查 缓从或者赠品套装是否充足
        ItemVo sutraOrGiftSetItemVo = ItemData.Ins.GetItem(1030202);
        // The first item id is preferred whenever its held count is nonzero and its config exists.
        // The chosen id is written to giftItemId, along with that item's icon, count and an
        // enabled button.
        if (sutraOrGiftSetItemVo != null && sutraOrGiftSetItemVo.messageVo != null && sutraOrGiftSetItemVo.messageVo.itemNum != 0
            && sutraOrGiftSetItemVo.configVo != null)
        {
            giftItemId = 1030202;
            sp_general_gift_icon.SetSpriteName(sutraOrGiftSetItemVo.configVo.icon);
            btn_general_gift.SetEnable(true);
            lbl_general_gift_num.Text = sutraOrGiftSetItemVo.messageVo.itemNum + "";
        }
        else
        {
            //礼物是否充足
            ItemVo giftItemVo = ItemData.Ins.GetItem(1030201);
            if (giftItemVo != null
                && giftItemVo.messageVo != null
                && giftItemVo.messageVo.itemNum != 0)
            {
                // This is the fallback item, used only when the preferred one is missing or has a
                // count of 0.
                giftItemId = 1030201;
                sp_general_gift_icon.SetSpriteName(giftItemVo.configVo.icon);
                btn_general_gift.SetEnable(true);
                lbl_general_gift_num.Text = giftItemVo.messageVo.itemNum + "";
            }
            else
            {
                //不充足时 拿礼物的配置获取icon路径
                giftItemId = 0;
                // When neither item is held, giftItemId is set to 0 and the button is disabled.
                // The fallback item's icon is still loaded from config, so the button never shows
                // a blank sprite.
                ItemConfigVo giftConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(1030201);
                sp_general_gift_icon.SetSpriteName(giftConfigVo.icon);
                btn_general_gift.SetEnable(false);
                lbl_general_gift_num.Text = "";
            }
        }
    }

    /// <summary>
    /// Runs after a gift is given. If the general appears in the active list, that card speaks with
    /// the crit multiple. The tip always shows, and the panel is then redrawn. The banquetActive
    /// argument is not read.
    /// </summary>
    public void GiftRecruit(bool tavernActive, bool banquetActive, RecruitGeneralInfoMessageVo recruitGeneralInfo, int critMultiple)
    {
        if (recruitGeneralInfo != null)
        {
            ComponentRecruitView recruitView = null;
            int curIndex = 0;
            // indexArr holds the general's position in each list: [0] is used when the tavern is
            // active, and [1] otherwise. A value of -1 means the general is not in that list, so
            // no card is animated and recruitView stays null.
            curIndex = (tavernActive) ? recruitGeneralInfo.indexArr[0] : recruitGeneralInfo.indexArr[1];
            if (curIndex != -1)
            {
                recruitView = Singleton<RecruitManager>.Ins.recruitViewList[curIndex];
                recruitView.GeneralSay(critMultiple);
            }
            // The progress passed in is read from the bar before ShowSelectedGeneralInfo below
            // redraws it.
            Singleton<RecruitManager>.Ins.ShowInvestAddTips(recruitView, recruitGeneralInfo, curIndex, pb_general_progress.GetValue());
        }

        //礼物赠送完成之后，刷新界面
        ShowSelectedGeneralInfo();
    }

    //投入铜币结束后展示飞出的动效
    public void CoinRecruit(bool tavernActive, bool banquetActive, RecruitGeneralInfoMessageVo recruitGeneralInfo)
    {
        // Works the same way as GiftRecruit, except the matched card plays the coin effect instead
        // of speaking.
        if (recruitGeneralInfo != null)
        {
            ComponentRecruitView recruitView = null;
            int curIndex = 0;
            curIndex = (tavernActive) ? recruitGeneralInfo.indexArr[0] : recruitGeneralInfo.indexArr[1];
            if (curIndex != -1)
            {
                recruitView = Singleton<RecruitManager>.Ins.recruitViewList[curIndex];
                recruitView.ShowCoinEffect();
            }
            Singleton<RecruitManager>.Ins.ShowInvestAddTips(recruitView, recruitGeneralInfo, curIndex, pb_general_progress.GetValue());
        }

        //投入铜币完成之后，刷新界面
        ShowSelectedGeneralInfo();
    }

    //刷新已开启武将招募的说明
    public void RefreshOpenGeneralTips()
    {
        // Only the explanation text is refreshed here. Which group is visible is decided by
        // ShowSelectedGeneralInfo.
        this.lbl_explain.Text = Singleton<RecruitManager>.Ins.GetOpenGeneralTips();
    }

}
