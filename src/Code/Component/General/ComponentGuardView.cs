/*
 * Drives one guard slot on screen. An occupied slot shows the guarding general, a countdown and a
 * recall button. An empty slot shows a lock or add icon and the unlock requirement. Init fills
 * starArr and hooks up the award button. The caller then sets index and guardVo and calls
 * UpdateInfo, which also seeds lastGuardTime. After that, UpdateGuardTime is ticked with frame
 * time: it counts lastGuardTime down, refreshes the label and reveals the award button once enough
 * guard time has passed. The lbl_d_* labels hold fixed captions that are set once.
 */
using UnityEngine;
using System;

public class ComponentGuardView : BaseComponentView
{
    public CButton btn_position;

    public CSprite sp_empty;
    public CSprite sp_lock;
    public CSprite sp_add;

    public CGameObject go_general;
    public CSprite sp_general_bg;
    public CTexture sp_general_image;
    public CButton btn_general_award;
    public CLabel lbl_general_name;
    public CSprite sp_general_grant_border;
    public CSprite sp_general_type;


    public CGrid grid_general_star;
    public CSprite sp_general_star_01;
    public CSprite sp_general_star_02;
    public CSprite sp_general_star_03;

    public CButton btn_guard;
    public CSprite sp_redpoint_btn_guard;
    public CButton btn_recall;

    public CLabel lbl_explain;

    public CGameObject go_guarding;
    public CLabel lbl_last_time;

    /// <summary>
    /// Holds the three star sprites in order 01..03. Init fills it, and it is passed to
    /// GeneralData.SetStar.
    /// </summary>
    private CSprite[] starArr = new CSprite[3];
    /// <summary>
    /// Helper component on the portrait texture's GameObject. UpdateInfo sets the portrait image by
    /// name through this helper, not through the CTexture itself.
    /// </summary>
    private TextureHandle textureHandle;
    private CLabel lbl_d_award;
    private CLabel lbl_d_guard;
    private CLabel lbl_d_recall;
    private CLabel lbl_d_guarding;
    private CLabel lbl_d_remain;

    /// <summary>
    /// Slot position. CheckUnlock reads the unlock config with id index + 1, so index 0 uses config
    /// 1.
    /// </summary>
    public int index;
    public bool unlock;
    public GuardVo guardVo;
    /// <summary>
    /// Seconds of guarding left. It is 0 for an empty slot and is counted down by UpdateGuardTime.
    /// </summary>
    public float lastGuardTime;

    protected override void GetCom()
    {
        btn_position = panel.GetCom("(Button)btn_position") as CButton;
        sp_empty = panel.GetCom("(Sprite)sp_empty") as CSprite;
        sp_lock = panel.GetCom("(Sprite)sp_lock") as CSprite;
        sp_add = panel.GetCom("(Sprite)sp_add") as CSprite;
        go_general = panel.GetCom("(GameObject)go_general");
        sp_general_bg = panel.GetCom("(Sprite)sp_general_bg") as CSprite;
        sp_general_image = panel.GetCom("(Texture)sp_general_image") as CTexture;
        btn_general_award = panel.GetCom("(Button)btn_general_award") as CButton;
        lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
        sp_general_grant_border = panel.GetCom("(Sprite)sp_general_grant_border") as CSprite;
        sp_general_type = panel.GetCom("(Sprite)sp_general_type") as CSprite;
        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;
        btn_guard = panel.GetCom("(Button)btn_guard") as CButton;
        sp_redpoint_btn_guard = panel.GetCom("(Sprite)sp_redpoint_btn_guard") as CSprite;
        btn_recall = panel.GetCom("(Button)btn_recall") as CButton;
        lbl_explain = panel.GetCom("(Label)lbl_explain") as CLabel;
        go_guarding = panel.GetCom("(GameObject)go_guarding");
        lbl_last_time = panel.GetCom("(Label)lbl_last_time") as CLabel;
        // Must come after the sp_general_image lookup, because the handle is read from that
        // component's GameObject.
        textureHandle = sp_general_image.Go.GetComponent<TextureHandle>();

        lbl_d_award = panel.GetCom("(Label)lbl_d_award") as CLabel;
        lbl_d_guard = panel.GetCom("(Label)lbl_d_guard") as CLabel;
        lbl_d_recall = panel.GetCom("(Label)lbl_d_recall") as CLabel;
        lbl_d_guarding = panel.GetCom("(Label)lbl_d_guarding") as CLabel;
        lbl_d_remain = panel.GetCom("(Label)lbl_d_remain") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        // InitDefault writes to the lbl_d_* labels fetched in GetCom, so those fields must already
        // be filled when it runs.
        InitDefault();
        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;

        btn_general_award.SetClickDelegate(GeneralAwardBtnClick);
    }

    private void InitDefault()
    {
        lbl_d_award.Text = Language.GetTextByLanguageId(739);
        lbl_d_guard.Text = Language.GetTextByLanguageId(740);
        lbl_d_recall.Text = Language.GetTextByLanguageId(741);
        lbl_d_guarding.Text = Language.GetTextByLanguageId(742);
        lbl_d_remain.Text = Language.GetTextByLanguageId(743);
    }

    private void GeneralAwardBtnClick(CButton source)
    {
        // Opens the award popup for this slot's current guardVo. ShowAward opens nothing unless
        // the guard, its message and the general are all present.
        MediatorManager.Ins.GetBaseMediator<GuardAwardMediator>().ShowAward(guardVo);
    }

    public void UpdateInfo()
    {
        // A slot counts as occupied only when both the guard and its server message exist.
        if (guardVo != null && guardVo.messageVo != null)
        {
            go_general.SetActive(true);
            sp_empty.SetActive(false);
            // Looks the general up by type. If none is found, the portrait parts keep whatever
            // they last showed, but the buttons and countdown below still switch to the guarding
            // layout.
            GeneralVo tmpGeneralVo = GeneralData.Ins.GetGeneral(guardVo.messageVo.generalType);
            if (tmpGeneralVo != null)
            {
                sp_general_bg.SetSpriteColor(Const.GetBgColor(tmpGeneralVo.configVo.eGeneralRare));
                textureHandle.TexSpriteName = "wujiang_" + tmpGeneralVo.configVo.headsculpture;
                lbl_general_name.Text = tmpGeneralVo.configVo.name;
                // grantState 2 selects the _02 border; any other value selects _01.
                if(tmpGeneralVo.messageVo.grantState == 2)
                {
                    sp_general_grant_border.SetSpriteName("border_wj_0005_02");
                }
                else
                {
                    sp_general_grant_border.SetSpriteName("border_wj_0005_01");
                }
                sp_general_type.SetSpriteName(tmpGeneralVo.configVo.armyIcon);
                GeneralData.Ins.SetStar(starArr, grid_general_star, tmpGeneralVo.configVo.advancedLevel);
            }
            btn_guard.SetActive(false);
            btn_recall.SetActive(true);
            lbl_explain.SetActive(false);
            go_guarding.SetActive(true);

            // Time left is the duration minus the whole seconds elapsed. For example, a duration
            // of 3600 with a start 600 s before serverTime gives 3000. If the guard has already
            // run past its duration the value is negative, and UpdateGuardTime then does nothing
            // because it only runs while the value is above 0.
            TimeSpan tmpTimeSpan = Game.Ins.serverTime - guardVo.messageVo.startGuardTime;
            lastGuardTime = guardVo.messageVo.guardTimeDuration - (int)tmpTimeSpan.TotalSeconds;
        }
        else
        {
            // CheckUnlock also writes the requirement text into lbl_explain.
            unlock = CheckUnlock();
            sp_add.SetActive(unlock);
            sp_lock.SetActive(!unlock);
            go_general.SetActive(false);
            sp_empty.SetActive(true);
            btn_guard.SetActive(true);
            // A locked slot keeps the guard button visible but disabled.
            btn_guard.SetEnable(unlock);
            btn_recall.SetActive(false);
            lbl_explain.SetActive(true);
            go_guarding.SetActive(false);
            lastGuardTime = 0;
        }
    }

    /// <summary>
    /// 检测是否需要显示奖励
    /// </summary>
    private void CheckShowRewards()
    {
        if (guardVo != null && guardVo.messageVo != null)
        {
            // Uses whole seconds elapsed since the guard started. With GuardShowAwardSeconds at
            // 300, the button appears from 300 s elapsed on. With no guard data, the button is
            // left as it was.
            int tmpTotalSeconds = (int)((TimeSpan)(Game.Ins.serverTime - guardVo.messageVo.startGuardTime)).TotalSeconds;
            if (tmpTotalSeconds >= Singleton<CurConfigManager>.Ins.GuardShowAwardSeconds)
            {
                btn_general_award.SetActive(true);
            }
            else
            {
                btn_general_award.SetActive(false);
            }
        }
    }

    public void UpdateGuardTime(float deltaTime)
    {
        // Only ticks while time remains. Once the value reaches 0, the label and award button stop
        // updating until UpdateInfo resets lastGuardTime.
        if (lastGuardTime > 0)
        {
            lastGuardTime -= deltaTime;
            // Clamps to 0 so the label never shows a negative time.
            if (lastGuardTime < 0)
            {
                lastGuardTime = 0;
            }
            lbl_last_time.Text = GameUtil.GetTimeString((int)lastGuardTime);
            CheckShowRewards();
        }
    }

    private bool CheckUnlock()
    {
        GuardUnlockConfigVo tmpGuardUnlockConfigVo = ConfigManager.Ins.Get<GuardUnlockConfigVo>(index + 1);
        if (tmpGuardUnlockConfigVo != null)
        {
            // Level is checked before VIP, so a role short on both sees only the level message.
            // Either shortfall returns false.
            if (RoleData.Ins.GetCurRole().level < tmpGuardUnlockConfigVo.level)
            {
                lbl_explain.Text = Language.GetTextByLanguageId(492, tmpGuardUnlockConfigVo.level);
                return false;
            }
            else if (RoleData.Ins.GetCurRole().vipLevel < tmpGuardUnlockConfigVo.vip_level)
            {
                lbl_explain.Text = Language.GetTextByLanguageId(493, "VIP", tmpGuardUnlockConfigVo.vip_level);
                return false;
            }

            // All requirements are met at this point. The explanation shows a condition from the
            // config, chosen as quality first, then fighting, otherwise a generic text, and the
            // slot counts as unlocked.
            if (tmpGuardUnlockConfigVo.quality > 0)
            {
                lbl_explain.Text = Language.GetTextByLanguageId(494, Language.GetERareDesc((ERare)tmpGuardUnlockConfigVo.quality));
            }
            else if(tmpGuardUnlockConfigVo.fighting>0)
            {
                lbl_explain.Text = Language.GetTextByLanguageId(495, tmpGuardUnlockConfigVo.fighting);
            }
            else
            {
                lbl_explain.Text = Language.GetTextByLanguageId(496);
            }
        }
        else
        {
            // With no config for this slot, the slot stays locked and lbl_explain keeps its
            // previous text.
            return false;
        }
        return true;
    }


}
