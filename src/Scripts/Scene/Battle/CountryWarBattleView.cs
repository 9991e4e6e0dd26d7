/*
 * Drives the country-war part of the battle panel: wall HP bars, guard counts, cheer bonuses and
 * cooldown, and the score ranking. Init must run first, since it looks up every component and
 * wires the cheer button, and every public method returns early while panel is null. Data comes in
 * from outside through the Refresh and Update methods. Update counts the cheer cooldown down each
 * frame and enables the button only once it reaches zero. The cooldown is set only from server
 * data in UpdateCheer and OnCheerSuccess, never by the click itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 城池战斗界面中国战的部分: 攻守两面城墙血量, 鼓舞, 当场积分排行
/// (与 HitCityWallRank 一样是战斗界面 CPanel 上的一块)
/// </summary>
public class CountryWarBattleView
{
    /// <summary>
    /// Caps the rows RefreshGameRank adds; the own-rank row from UpdateMyRank comes on top of
    /// these.
    /// </summary>
    private const int RANK_SHOW_COUNT = 5;

    private CPanel panel;

    private CGameObject go_country_war;
    private CProgressBar pb_atk_wall_hp;
    private CLabel lbl_atk_wall_hp;
    private CProgressBar pb_def_wall_hp;
    private CLabel lbl_def_wall_hp;
    private CLabel lbl_atk_guard_num;
    private CLabel lbl_def_guard_num;
    private CButton btn_cheer;
    private CLabel lbl_cheer_cd;
    private CLabel lbl_cheer_atk_add;
    private CLabel lbl_cheer_def_reduction;
    private CGameObject go_decisive;
    private CScrollPanel spl_game_rank;
    /// <summary>
    /// Own-rank row, created lazily by UpdateMyRank and forgotten whenever the list is cleared, so
    /// it is re-added after the top rows.
    /// </summary>
    private ComponentGameWarItem myRankItem;

    /// <summary>
    /// Seconds left on the cheer cooldown; 0 or less allows cheering.
    /// </summary>
    private float cheerCDTime = 0f;

    public CountryWarBattleView()
    { }

    public void Init(CPanel _panel)
    {
        panel = _panel;
        GetCom();

        // GetCom must run first so btn_cheer is found before the click is wired.
        btn_cheer.SetClickDelegate(CheerBtnClick);
    }

    private void GetCom()
    {
        go_country_war = panel.GetCom("(GameObject)go_country_war");
        pb_atk_wall_hp = panel.GetCom("(ProgressBar)pb_atk_wall_hp") as CProgressBar;
        lbl_atk_wall_hp = panel.GetCom("(Label)lbl_atk_wall_hp") as CLabel;
        pb_def_wall_hp = panel.GetCom("(ProgressBar)pb_def_wall_hp") as CProgressBar;
        lbl_def_wall_hp = panel.GetCom("(Label)lbl_def_wall_hp") as CLabel;
        lbl_atk_guard_num = panel.GetCom("(Label)lbl_atk_guard_num") as CLabel;
        lbl_def_guard_num = panel.GetCom("(Label)lbl_def_guard_num") as CLabel;
        btn_cheer = panel.GetCom("(Button)btn_cheer") as CButton;
        lbl_cheer_cd = panel.GetCom("(Label)lbl_cheer_cd") as CLabel;
        lbl_cheer_atk_add = panel.GetCom("(Label)lbl_cheer_atk_add") as CLabel;
        lbl_cheer_def_reduction = panel.GetCom("(Label)lbl_cheer_def_reduction") as CLabel;
        go_decisive = panel.GetCom("(GameObject)go_decisive");
        spl_game_rank = panel.GetCom("(ScrollPanel)spl_game_rank") as CScrollPanel;
    }

    public void FirstOpen()
    {
        if (panel == null)
        {
            return;
        }
        // Resets per-battle state: cooldown cleared, decisive marker hidden, rank rows and
        // own-rank row dropped.
        cheerCDTime = 0f;
        go_decisive.SetActive(false);
        spl_game_rank.ClearItem();
        myRankItem = null;
    }

    public void SetActive(bool active)
    {
        if (panel == null)
        {
            return;
        }
        go_country_war.SetActive(active);
    }

    public void Update(float deltaTime)
    {
        if (panel == null)
        {
            return;
        }
        if (cheerCDTime > 0f)
        {
            cheerCDTime -= deltaTime;
            // Remaining time is truncated for display, e.g. 65.7 shows 01:05; Max keeps a cooldown
            // that just went below zero from showing negative.
            lbl_cheer_cd.Text = GameUtil.GetTimeStringFilterHour((int)Mathf.Max(cheerCDTime, 0f));
        }
        // Runs every frame, not only while counting, so the label hides and the button re-enables
        // as soon as the cooldown ends.
        lbl_cheer_cd.SetActive(cheerCDTime > 0f);
        btn_cheer.SetEnable(cheerCDTime <= 0f);
    }

    private CityWall GetWall(bool isDefCamp)
    {
        // The wall may be null; every caller checks for it.
        return isDefCamp ? BattleMgr.Ins.countryWarWall_def : BattleMgr.Ins.countryWarWall_atk;
    }

    /// <summary>
    /// 一面城墙就位: 双方人数
    /// </summary>
    public void InitCurGuardNum_CWar(bool isDefCamp)
    {
        if (panel == null)
        {
            return;
        }
        int num = 0;
        EGroupCamp camp = isDefCamp ? EGroupCamp.def : EGroupCamp.attack;
        // Counts roles of the given side in the current scene; e.g. three defenders set the
        // defense label to 3.
        foreach (FightRoleMessageVo vo in BattleData.Ins.GetCurSceneFightRoleList())
        {
            if (vo.eGroupCamp == camp)
            {
                num++;
            }
        }
        (isDefCamp ? lbl_def_guard_num : lbl_atk_guard_num).Text = num.ToString();
    }

    public void RefreshWallHpUI_CWar(bool isDefCamp)
    {
        if (panel == null)
        {
            return;
        }
        CityWall wall = GetWall(isDefCamp);
        if (wall == null)
        {
            return;
        }
        BoundAttribute hp = wall.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH);
        ShowWallHp(isDefCamp, hp.Attribute, hp.Max);
    }

    /// <summary>
    /// 国战城墙血量同步 (groupCamp: EGroupCamp)
    /// </summary>
    public void UpdateCountryWarWallHp(int groupCamp, int beforeHp, int afterHp)
    {
        if (panel == null)
        {
            return;
        }
        // Any camp value other than def is treated as the attacking side.
        bool isDefCamp = (EGroupCamp)groupCamp == EGroupCamp.def;
        CityWall wall = GetWall(isDefCamp);
        // Max comes from the local wall; without one, max is 0 and the bar shows empty.
        int max = wall == null ? 0 : wall.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH).Max;
        ShowWallHp(isDefCamp, afterHp, max);
    }

    private void ShowWallHp(bool isDefCamp, int hp, int max)
    {
        // Guards against max 0; e.g. 750/1000 fills the bar to 0.75, and hp above max keeps it
        // full while the label shows the raw numbers.
        float value = max > 0 ? Mathf.Clamp01((float)hp / max) : 0f;
        if (isDefCamp)
        {
            pb_def_wall_hp.SetValue(value);
            lbl_def_wall_hp.Text = hp + "/" + max;
        }
        else
        {
            pb_atk_wall_hp.SetValue(value);
            lbl_atk_wall_hp.Text = hp + "/" + max;
        }
    }

    /// <summary>
    /// 决战数据: 双方鼓舞加成, 鼓舞冷却
    /// </summary>
    public void UpdateCheer(DecisiveFightDataMessageVo vo)
    {
        if (panel == null)
        {
            return;
        }
        // Data for another scene is ignored.
        if (vo == null || vo.sceneid != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        go_decisive.SetActive(vo.decisive);
        // Each label shows the attacking side's value, then the defending side's; e.g. 0.15 and
        // 0.1 display 15%/10%.
        lbl_cheer_atk_add.Text = FormatRate(vo.atkcheer_atkadd) + "/" + FormatRate(vo.defcheer_atkadd);
        lbl_cheer_def_reduction.Text = FormatRate(vo.atkcheer_dgereduction) + "/" + FormatRate(vo.defcheer_degreduction);
        // The server value replaces any local countdown.
        cheerCDTime = vo.cheer_leftcdtime;
    }

    public void OnCheerSuccess(CheerRespMessageVo vo)
    {
        if (panel == null)
        {
            return;
        }
        if (vo == null || vo.sceneid != BattleMgr.Ins.curSceneId)
        {
            return;
        }
        // Restarts the countdown from the server's remaining time after a cheer.
        cheerCDTime = vo.cdlefttime;
    }

    private string FormatRate(float rate)
    {
        // Rates are fractions; 0.125 rounds to 13%.
        return Mathf.RoundToInt(rate * 100) + "%";
    }

    /// <summary>
    /// 当场国战积分排行 (前几名)
    /// </summary>
    public void RefreshGameRank(List<RankMessageVo> rankList)
    {
        if (panel == null)
        {
            return;
        }
        spl_game_rank.ClearItem();
        myRankItem = null;
        // At most five entries; a shorter list shows all of its entries.
        for (int i = 0; i < rankList.Count && i < RANK_SHOW_COUNT; i++)
        {
            ComponentGameWarItem item = spl_game_rank.AddItem<ComponentGameWarItem>();
            item.Init(i);
            item.UpdateItem(rankList[i].name, rankList[i].contrywarDayIntegral);
        }
        spl_game_rank.Reposition(true);
    }

    /// <summary>
    /// 自己的排名, 排在列表最后
    /// </summary>
    public void UpdateMyRank(GetRankMetaRespMessageVo data)
    {
        if (panel == null)
        {
            return;
        }
        if (data == null)
        {
            return;
        }
        // Created once per cleared list and appended after the top rows; later calls only update
        // it.
        if (myRankItem == null)
        {
            myRankItem = spl_game_rank.AddItem<ComponentGameWarItem>();
            myRankItem.InitMyRank();
        }
        myRankItem.UpdateMyRank(data.myRank, data.cityWarPoint);
        spl_game_rank.Reposition(true);
    }

    private void CheerBtnClick(CButton source)
    {
        // Checked again even though Update disables the button; the cooldown is not started here.
        if (cheerCDTime <= 0f)
        {
            CountryWarData.Ins.SendReqCheer();
        }
    }
}
