/*
 * Draws one expedition opponent card: name, level, win count, power, portrait, online state, two
 * reward amounts, and either a challenge button or a countdown. UpdateUI stores the opponent in
 * curMessageVo and fills every widget from it, from the shared
 * ExpeditionData.Ins.curExpedInfoMessageVo, from BuildingTechnologyData and from config tables.
 * RefreshCountDownTime can then be called repeatedly, and it only does work while the stored
 * opponent is in state 2. Both click handlers read curMessageVo, so UpdateUI must have run with a
 * non-null opponent before the buttons are used.
 */
using System;
using UnityEngine;

public class ComponentExpeditionView : BaseComponentView
{
    public CButton btn_role;
    public CSprite sp_role_portrait;
    public CLabel lbl_role_level;
    public CSprite sp_line_icon;
    public CLabel lbl_role_name;
    public CSprite sp_reward_icon1;
    public CLabel lbl_reward1;
    public CSprite sp_reward_icon2;
    public CLabel lbl_reward2;
    public CLabel lbl_win_num;
    public CLabel lbl_win_tip;
    public CLabel lbl_battle_numTip;
    public CLabel lbl_battle_num;
    public CButton btn_challenge;
    public CLabel lbl_challenge;
    public CGameObject go_countDown_effect;
    public CLabel lbl_countDown_time;
    public CSprite sp_accept_chanllengeBg;
    public CLabel lbl_accept_chanllenge;
    public CLabel lbl_countDown;
    public CLabel lbl_second;
    /// <summary>
    /// The opponent last passed to UpdateUI. It stays null until then, and a null argument leaves
    /// it unchanged.
    /// </summary>
    private ExpedPlayerMessageVo curMessageVo;
    /// <summary>
    /// Each widget is looked up by a "(Type)name" key. The `as` cast gives null instead of throwing
    /// when the found component has another type.
    /// </summary>
    protected override void GetCom()
    {
        this.btn_role = (this.panel.GetCom("(Button)btn_role") as CButton);
        this.sp_role_portrait = (this.panel.GetCom("(Sprite)sp_role_portrait") as CSprite);
        this.lbl_role_level = (this.panel.GetCom("(Label)lbl_role_level") as CLabel);
        this.sp_line_icon = (this.panel.GetCom("(Sprite)sp_line_icon") as CSprite);
        this.lbl_role_name = (this.panel.GetCom("(Label)lbl_role_name") as CLabel);
        this.sp_reward_icon1 = (this.panel.GetCom("(Sprite)sp_reward_icon1") as CSprite);
        this.lbl_reward1 = (this.panel.GetCom("(Label)lbl_reward1") as CLabel);
        this.sp_reward_icon2 = (this.panel.GetCom("(Sprite)sp_reward_icon2") as CSprite);
        this.lbl_reward2 = (this.panel.GetCom("(Label)lbl_reward2") as CLabel);
        this.lbl_win_num = (this.panel.GetCom("(Label)lbl_win_num") as CLabel);
        this.lbl_win_tip = (this.panel.GetCom("(Label)lbl_win_tip") as CLabel);
        this.lbl_battle_numTip = (this.panel.GetCom("(Label)lbl_battle_numTip") as CLabel);
        this.lbl_battle_num = (this.panel.GetCom("(Label)lbl_battle_num") as CLabel);
        this.btn_challenge = (this.panel.GetCom("(Button)btn_challenge") as CButton);
        this.lbl_challenge = (this.panel.GetCom("(Label)lbl_challenge") as CLabel);
        this.go_countDown_effect = this.panel.GetCom("(GameObject)go_countDown_effect");
        this.lbl_countDown_time = (this.panel.GetCom("(Label)lbl_countDown_time") as CLabel);
        this.sp_accept_chanllengeBg = (this.panel.GetCom("(Sprite)sp_accept_chanllengeBg") as CSprite);
        this.lbl_accept_chanllenge = (this.panel.GetCom("(Label)lbl_accept_chanllenge") as CLabel);
        this.lbl_countDown = (this.panel.GetCom("(Label)lbl_countDown") as CLabel);
        this.lbl_second = (this.panel.GetCom("(Label)lbl_second") as CLabel);
    }
    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // Both handlers act on curMessageVo, which is set only later by UpdateUI.
        this.btn_challenge.SetClickDelegate(new ClickDelegate(this.BtnClickChallenge));
        this.btn_role.SetClickDelegate(new ClickDelegate(this.BtnClickRole));
        Singleton<EffectManager>.Ins.PlayUiEffect("zhanqipiaodong_001", this.go_countDown_effect.tf, this.sp_reward_icon2.GetWidget(), 0f, true);
        // The effect's position is adjusted only when AddUiEffect returned an object.
        GameObject effectObject = Singleton<EffectManager>.Ins.AddUiEffect("yuanzheng_nuhuo", this.sp_accept_chanllengeBg.tf, this.sp_role_portrait.GetWidget(), true, 0f, false);
        if (effectObject != null)
        {
            effectObject.GetComponent<Transform>().localPosition = new Vector3(-55f, -40f, 0f);
        }
        this.lbl_win_tip.Text = Language.GetTextByLanguageId(91);
        // A colon is appended to the localized text because the power value sits in a separate
        // label right after it.
        this.lbl_battle_numTip.Text = Language.GetTextByLanguageId(168) + ":";
        this.lbl_challenge.Text = Language.GetTextByLanguageId(1002);
        this.lbl_countDown.Text = Language.GetTextByLanguageId(1003);
        this.lbl_second.Text = Language.GetTextByLanguageId(255);
    }
    /// <summary>
    /// Korean builds override each label with a fixed font size.
    /// </summary>
    public override void InitFontSettingKorea()
    {
        this.lbl_role_level.FontSize = 18;
        this.lbl_accept_chanllenge.FontSize = 18;
        this.lbl_role_name.FontSize = 20;
        this.lbl_reward1.FontSize = 18;
        this.lbl_reward2.FontSize = 18;
        this.lbl_win_num.FontSize = 18;
        this.lbl_win_tip.FontSize = 24;
        this.lbl_battle_numTip.FontSize = 24;
        this.lbl_battle_num.FontSize = 18;
        this.lbl_challenge.FontSize = 24;
        this.lbl_countDown.FontSize = 24;
        this.lbl_second.FontSize = 24;
        this.lbl_countDown_time.FontSize = 18;
    }
    /// <summary>
    /// A request is sent only while the player's own expedition state is 0. With no expedition
    /// count left, tip 88 is shown instead; in any other state the click does nothing.
    /// </summary>
    private void BtnClickChallenge(CButton resource)
    {
        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (curExpedInfoMessageVo.state == 0)
        {
            if (curExpedInfoMessageVo.canexpedcount == 0)
            {
                MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(88));
                return;
            }
            ExpeditionData.Ins.SendChallengeReq(this.curMessageVo.roleid, this.curMessageVo.serverid);
        }
    }
    /// <summary>
    /// Asks for the full role details of the opponent shown on this card, using its role id and
    /// server id.
    /// </summary>
    private void BtnClickRole(CButton resource)
    {
        RoleData.Ins.SendGetRoleDetail(this.curMessageVo.roleid, this.curMessageVo.serverid);
    }
    public void UpdateUI(ExpedPlayerMessageVo messageVo)
    {
        // A null opponent leaves the whole card and curMessageVo as they were.
        if (messageVo == null)
        {
            return;
        }
        this.curMessageVo = messageVo;
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole != null)
        {
            // A yellow server tag is appended only for opponents from another server; serverid -1
            // counts as no server. Example: own server 5 and opponent server 7 give the name
            // followed by "[7服]". Without a current role, the name label is not updated.
            if (curRole.serverId == messageVo.serverid || messageVo.serverid == -1)
            {
                this.lbl_role_name.Text = Const.GetColorString(messageVo.name, Const.whiteTextColor);
            }
            else
            {
                this.lbl_role_name.Text = Const.GetColorString(messageVo.name, Const.whiteTextColor) + Const.GetColorString("[" + messageVo.serverid + "服]", Const.yellowTextColor);
            }
        }
        this.lbl_role_level.Text = messageVo.level.ToString();
        this.lbl_win_num.Text = messageVo.winCount.ToString();
        this.lbl_battle_num.Text = messageVo.fp.ToString();
        // The sprite name is built by appending imageId, so imageId 3 gives "pic_ty_0005_03".
        this.sp_role_portrait.SetSpriteName("pic_ty_0005_0" + messageVo.imageId);
        // The reward row is looked up by the opponent's win count. It is used only when it lists
        // exactly two item ids and two amounts; otherwise both reward widgets keep their previous
        // contents.
        ExpeditionConfigVo expeditionConfigVo = ConfigManager.Ins.Get<ExpeditionConfigVo>(messageVo.winCount);
        if (expeditionConfigVo != null && expeditionConfigVo.itemIdList.Count == 2 && expeditionConfigVo.numberList.Count == 2)
        {
            ItemConfigVo itemConfigVoById = ConfigManager.Ins.Get<ItemConfigVo>(expeditionConfigVo.itemIdList[0]);
            if (itemConfigVoById != null)
            {
                this.sp_reward_icon1.SetSpriteName(itemConfigVoById.icon);
                // Reward 1 starts from numberList[0]. It is scaled by the technology multiplier
                // when the technology is owned and the opponent's level reaches the technology's
                // level, and it is also scaled by technologyRewardMui when that is above 1, which
                // turns the text yellow. Example: 10 × 1.5 × 2 shows "30" in yellow.
                bool hasExpeditionStrategicBookRewardTech = BuildingTechnologyData.Ins.HasExpeditionStrategicBookRewardTech;
                if (hasExpeditionStrategicBookRewardTech)
                {
                    int expeditionStrategicBookRewardPlayerLevel = BuildingTechnologyData.Ins.ExpeditionStrategicBookRewardPlayerLevel;
                    float expeditionStrategicBookRewardMultiplying = BuildingTechnologyData.Ins.ExpeditionStrategicBookRewardMultiplying;
                    // The level compared here is the opponent's level, not the current player's.
                    if (messageVo.level >= expeditionStrategicBookRewardPlayerLevel)
                    {
                        ExpedInfoMessageVo curExpedInfoMessageVo = ExpeditionData.Ins.curExpedInfoMessageVo;
                        // When the technology is owned but no expedition info is stored, the
                        // reward 1 label is left untouched in both branches.
                        if (curExpedInfoMessageVo != null)
                        {
                            if (curExpedInfoMessageVo.technologyRewardMui > 1)
                            {
                                this.lbl_reward1.Color = Const.yellowTextColor;
                                // The product is a float, so fractional results appear in the
                                // text: 10 × 1.25 shows "12.5".
                                this.lbl_reward1.Text = (expeditionConfigVo.numberList[0] * expeditionStrategicBookRewardMultiplying * curExpedInfoMessageVo.technologyRewardMui).ToString();
                            }
                            else
                            {
                                this.lbl_reward1.Color = Const.whiteTextColor;
                                this.lbl_reward1.Text = (expeditionConfigVo.numberList[0] * expeditionStrategicBookRewardMultiplying).ToString();
                            }
                        }
                    }
                    else
                    {
                        ExpedInfoMessageVo curExpedInfoMessageVo2 = ExpeditionData.Ins.curExpedInfoMessageVo;
                        if (curExpedInfoMessageVo2 != null)
                        {
                            if (curExpedInfoMessageVo2.technologyRewardMui > 1)
                            {
                                this.lbl_reward1.Color = Const.yellowTextColor;
                                this.lbl_reward1.Text = (expeditionConfigVo.numberList[0] * curExpedInfoMessageVo2.technologyRewardMui).ToString();
                            }
                            else
                            {
                                this.lbl_reward1.Color = Const.whiteTextColor;
                                this.lbl_reward1.Text = expeditionConfigVo.numberList[0].ToString();
                            }
                        }
                    }
                }
                else
                {
                    ExpedInfoMessageVo curExpedInfoMessageVo3 = ExpeditionData.Ins.curExpedInfoMessageVo;
                    // Without the technology, missing expedition info falls back to the plain
                    // white base amount.
                    if (curExpedInfoMessageVo3 != null && curExpedInfoMessageVo3.technologyRewardMui > 1)
                    {
                        this.lbl_reward1.Color = Const.yellowTextColor;
                        this.lbl_reward1.Text = (expeditionConfigVo.numberList[0] * curExpedInfoMessageVo3.technologyRewardMui).ToString();
                    }
                    else
                    {
                        this.lbl_reward1.Color = Const.whiteTextColor;
                        this.lbl_reward1.Text = expeditionConfigVo.numberList[0].ToString();
                    }
                }
            }
            // The reward 2 icon is refreshed even when the reward 1 item lookup failed.
            itemConfigVoById = ConfigManager.Ins.Get<ItemConfigVo>(expeditionConfigVo.itemIdList[1]);
            if (itemConfigVoById != null)
            {
                this.sp_reward_icon2.SetSpriteName(itemConfigVoById.icon);
                // Reward 2 grows with the level gap, using the details value of field config
                // 600001 per step.
                ExpeditionFieldConfigVo expeditionFieldConfigVo = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
                if (expeditionFieldConfigVo != null)
                {
                    // The parameter of config 3601 is parsed as an integer and used as the number
                    // of levels per step.
                    CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3601);
                    if (curConfigConfigVo != null && curRole != null)
                    {
                        // steps = ceil((opponent level − own level) / step size). Example: levels
                        // 25 and 20 with step 2 give ceil(2.5) = 3, so base 100 and details 5 show
                        // 115.
                        int levelGapSteps = (int)Math.Ceiling((double)(messageVo.level - curRole.level) / (double)GameUtil.IntParse(curConfigConfigVo.parameter));
                        // An opponent at or below the player's level adds no bonus.
                        if (levelGapSteps < 0)
                        {
                            levelGapSteps = 0;
                        }
                        this.lbl_reward2.Text = (expeditionConfigVo.numberList[1] + expeditionFieldConfigVo.details * levelGapSteps).ToString();
                    }
                    else
                    {
                        this.lbl_reward2.Text = expeditionConfigVo.numberList[1].ToString();
                    }
                }
                else
                {
                    this.lbl_reward2.Text = expeditionConfigVo.numberList[1].ToString();
                }
            }
        }
        // Online opponents get a white status icon and offline ones a gray icon.
        if (messageVo.isOnline)
        {
            this.sp_line_icon.SetSpriteColor(Color.white);
        }
        else
        {
            this.sp_line_icon.SetSpriteColor(Color.gray);
        }
        // State 0 shows an enabled button, state 1 a visible but disabled button, and state 2
        // hides the button and shows the countdown effect. Any other state leaves the button and
        // the effect as they were.
        if (messageVo.state == 0)
        {
            this.btn_challenge.SetActive(true);
            this.btn_challenge.SetEnable(true);
            this.go_countDown_effect.SetActive(false);
        }
        else
        {
            if (messageVo.state == 1)
            {
                this.btn_challenge.SetActive(true);
                this.btn_challenge.SetEnable(false);
                this.go_countDown_effect.SetActive(false);
            }
            else
            {
                if (messageVo.state == 2)
                {
                    this.btn_challenge.SetActive(false);
                    this.go_countDown_effect.SetActive(true);
                }
            }
        }
        ExpeditionFieldConfigVo expeditionFieldConfigVo2 = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
        if (expeditionFieldConfigVo2 != null)
        {
            // The tips string is split on ';' and one entry is picked at random, so the text can
            // change on every UpdateUI call. Random.Range with integers excludes the upper bound,
            // so the index stays inside the array.
            string[] array = expeditionFieldConfigVo2.tips.Split(new char[]
            {
                ';'
            });
            int tipIndex = UnityEngine.Random.Range(0, array.Length);
            this.lbl_accept_chanllenge.Text = array[tipIndex];
        }
        ExpedInfoMessageVo curExpedInfoMessageVo4 = ExpeditionData.Ins.curExpedInfoMessageVo;
        if (curExpedInfoMessageVo4 != null)
        {
            // The accept-challenge background shows only when the player's own state is 3 and this
            // opponent is in state 2. With no stored info, its visibility is left unchanged.
            if (curExpedInfoMessageVo4.state == 3 && messageVo.state == 2)
            {
                this.sp_accept_chanllengeBg.SetActive(true);
            }
            else
            {
                this.sp_accept_chanllengeBg.SetActive(false);
            }
        }
    }
    public void RefreshCountDownTime()
    {
        // Nothing is updated until an opponent is stored and that opponent is in state 2.
        if (this.curMessageVo != null && this.curMessageVo.state == 2)
        {
            ExpeditionFieldConfigVo expeditionFieldConfigVo = ConfigManager.Ins.Get<ExpeditionFieldConfigVo>(600001);
            if (expeditionFieldConfigVo != null)
            {
                // The deadline is challStartTime plus the field config's lasttime in seconds. The
                // value that WorldData.Ins.GetDeltaTime returns for it is then formatted for the
                // label.
                int deltaTime = WorldData.Ins.GetDeltaTime(this.curMessageVo.challStartTime.AddSeconds((double)expeditionFieldConfigVo.lasttime));
                this.lbl_countDown_time.Text = GameUtil.GetTimeStringFilterHourMin(deltaTime);
            }
        }
    }
}
