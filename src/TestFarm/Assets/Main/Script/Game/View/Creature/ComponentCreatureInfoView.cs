/// <summary>
/// //部队uiprefab内容
/// </summary>
public class ComponentCreatureInfoView : BaseComponentView
{
    #region 将帅|怪物
    /// <summary>
    /// Soldier group: the root object, the health bar and its foreground sprite, all filled by
    /// GetCom.
    /// </summary>
    public CGameObject go_soldier;
    public CProgressBar pb_hp;
    public CSprite sp_hp_fg;

    /// <summary>
    /// Container for this creature's floating hud numbers.
    /// </summary>
    public CGameObject go_huds;
    #region 技能
    public CGameObject go_skill;
    public CSprite sp_skill;
    public CLabel lbl_skill;
    #endregion
    #region 玩家信息
    public CGameObject go_role_info;
    public CSprite sp_role_image;
    public CLabel lbl_role_name;
    #endregion
    #region 击中目标
    public CGameObject go_hit;
    public CSprite sp_hit;
    public CLabel lbl_creature_name;
    public CLabel lbl_creature_leave_time;
    #endregion
    #region 显示道具
    public CGameObject go_show_item;
    #endregion
    #region 闲聊
    public CGameObject go_speak;
    public CSprite sp_speak;
    public CLabel lbl_speak;
    #endregion
    #endregion

    #region 城墙
    /// <summary>
    /// City wall group with its own health bar and hud containers, kept separate from the soldier
    /// group above.
    /// </summary>
    public CGameObject go_city;
    public CProgressBar pb_city_hp;
    public CSprite sp_city_hp_fg;

    public CGameObject go_city_hud_effect;
    public CGameObject go_city_huds;
    #endregion

    #region BOSS_Job
    public CSprite sp_boss_job_bg;
    public CSprite sp_boss_job_icon;
    #endregion

    /// <summary>
    /// Each field is looked up on the panel by a "(Type)name" key. The key string, not the field
    /// name, decides the match, so renaming a field leaves its lookup unchanged. City wall and boss
    /// job lookups run on every call alongside the soldier ones; nothing here selects one group
    /// over another.
    /// </summary>
    protected override void GetCom()
    {
        // GameObject entries are assigned straight from GetCom without a cast.
        go_soldier = panel.GetCom("(GameObject)go_soldier");
        // The as cast yields null instead of throwing if the found component is of another type,
        // so a mismatch shows up only when the field is first used.
        pb_hp = panel.GetCom("(ProgressBar)pb_hp") as CProgressBar;
        sp_hp_fg = panel.GetCom("(Sprite)sp_hp_fg") as CSprite;

        go_huds = panel.GetCom("(GameObject)go_huds");
        go_skill = panel.GetCom("(GameObject)go_skill");
        sp_skill = panel.GetCom("(Sprite)sp_skill") as CSprite;
        lbl_skill = panel.GetCom("(Label)lbl_skill") as CLabel;
        go_role_info = panel.GetCom("(GameObject)go_role_info");
        sp_role_image = panel.GetCom("(Sprite)sp_role_image") as CSprite;
        lbl_role_name = panel.GetCom("(Label)lbl_role_name") as CLabel;
        go_hit = panel.GetCom("(GameObject)go_hit");
        sp_hit = panel.GetCom("(Sprite)sp_hit") as CSprite;
        lbl_creature_name = panel.GetCom("(Label)lbl_creature_name") as CLabel;
        lbl_creature_leave_time = panel.GetCom("(Label)lbl_creature_leave_time") as CLabel;
        go_show_item = panel.GetCom("(GameObject)go_show_item");
        go_speak = panel.GetCom("(GameObject)go_speak");
        sp_speak = panel.GetCom("(Sprite)sp_speak") as CSprite;
        lbl_speak = panel.GetCom("(Label)lbl_speak") as CLabel;

        #region 城墙
        go_city = panel.GetCom("(GameObject)go_city");
        pb_city_hp = panel.GetCom("(ProgressBar)pb_city_hp") as CProgressBar;
        sp_city_hp_fg = panel.GetCom("(Sprite)sp_city_hp_fg") as CSprite;

        go_city_hud_effect = panel.GetCom("(GameObject)go_city_hud_effect");
        go_city_huds = panel.GetCom("(GameObject)go_city_huds");
        #endregion

        #region boss_job
        // The boss job sprites are looked up last, with the same key form and cast as the rest.
        sp_boss_job_bg = panel.GetCom("(Sprite)sp_boss_job_bg") as CSprite;
        sp_boss_job_icon = panel.GetCom("(Sprite)sp_boss_job_icon") as CSprite;
        #endregion
    }
}
