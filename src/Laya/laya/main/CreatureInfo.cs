/*
 * Drives the head-mounted HUD for one creature: a pooled info view placed on the HUD panel and
 * kept over the creature's head bind point each frame, showing name, HP bars, skill and hit text,
 * speech bubbles, floating damage numbers and reward popups. Init must run first to fetch the view
 * and pick an info type (soldier, town wall, instance wall or none) that decides which panels show
 * and where damage views are parented. Damage arrives through EnqueueHud and rewards through
 * EnqueueShowItem; Update drains these queues and counts down the skill, hit, HP and speech timers
 * that ShowSkill, ShowHit, ShowHp and ShowSpeak set. Clear returns the view and damage views,
 * after which the methods that touch the view return early until Init runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CreatureInfo
{
    /// <summary>
    /// Seconds a floating damage view lives; UpdateHud removes views whose own lifeTime has passed
    /// this.
    /// </summary>
    const float HUD_LIFE_TIME = 0.8f;

    private Creature creatureOwner;
    /// <summary>
    /// Head bind point of the owner, read once in Init and followed by SyncPosition every frame.
    /// </summary>
    private Transform tfBindPoint;
    private Vector3 worldPosition;
    private ComponentCreatureInfoView creatureInfoView;

    /// <summary>
    /// Set by SetFightRole from the camp comparison; it stays false until then, which also picks
    /// the enemy outline colour in ShowSkill.
    /// </summary>
    private bool isFriend;

    /// <summary>
    /// Chosen in Init; decides which panels show and which container AddHudView and RemoveHudView
    /// use. The none type gets no damage views at all.
    /// </summary>
    private ECreatureInfoType creatureInfoType;

    /// <summary>
    /// One-shot UI effect for instance walls. It is played with a 2-second life, and once Unity
    /// destroys it the field compares equal to null, so a later hit plays it again.
    /// </summary>
    private GameObject cityWallHudEffect;

    /// <summary>
    /// Damage events waiting for the next Update; all of them are drained in a single frame.
    /// </summary>
    private Queue<HudVo> hudVoQueue = new Queue<HudVo>();
    private List<ComponentHudView> hudViewList = new List<ComponentHudView>();

    /// <summary>
    /// Time.time of the last reward popup, used to space popups at least SHOW_ITEM_INTERVAL_TIME
    /// apart.
    /// </summary>
    private float lastShowItemStartTime;
    const float SHOW_ITEM_INTERVAL_TIME = 0.1f;
    const float SHOW_ITEM_LIFE_TIME = 0.8f;
    private Queue<ShowItemMessageVo> showItemVoQueue = new Queue<ShowItemMessageVo>();
    private List<ComponentShowItemView> showItemViewList = new List<ComponentShowItemView>();

    /// <summary>
    /// Countdown timers: each Show method resets its timer to the duration, and the matching Update
    /// method shows its panel while the timer is above zero.
    /// </summary>
    float hpLifeTime;
    const float HP_DURATION = 5;

    float skillLifeTime;
    const float SKILL_DURATION = 2;

    float hitLifeTime;
    const float HIT_DURATION = 0.8f;

    /// <summary>
    /// Set from the caller's time in ShowSpeak rather than from a constant.
    /// </summary>
    private float speakLifeTime;

    public CreatureInfo()
    {
    }

    public void Init(Creature creature)
    {
        creatureOwner = creature;

        // The view is fetched only on the first Init; later Init calls on the same object keep the
        // existing view and bind point and only reconfigure it.
        if (creatureInfoView == null)
        {
            creatureInfoView = ComponentManager.Ins.GetComponentView<ComponentCreatureInfoView>();
            UITool.AddChild(creatureInfoView.go, UIRootManager.Ins.panelHud);

            tfBindPoint = creatureOwner.GetBindPointTransform(EBindPoint.head);

            // Positions the view right away, before the first Update moves it.
            SyncPosition();
        }

        // City walls take their type from the current scene; any other scene logs an error and
        // falls back to none, which hides both panels below.
        if (creatureOwner is CityWall)
        {
            switch (BattleMgr.Ins.curSceneType)
            {
                case ESceneType.town:
                    creatureInfoType = ECreatureInfoType.townCityWall;
                    break;
                case ESceneType.instance:
                case ESceneType.threeKindomsWar:
                    creatureInfoType = ECreatureInfoType.instanceCityWall;
                    break;
                default:
                    creatureInfoType = ECreatureInfoType.none;
                    LogUtil.LogError_sys(BattleMgr.Ins.curSceneType + " has CityWall");
                    break;
            }
        }
        else
        {
            creatureInfoType = ECreatureInfoType.soldier;
        }

        switch (creatureInfoType)
        {
            case ECreatureInfoType.soldier:
                creatureInfoView.go_city.SetActive(false);
                creatureInfoView.go_soldier.SetActive(true);
                break;
            case ECreatureInfoType.instanceCityWall:
                // Instance walls show the wall HP panel except in the guide instance.
                if (BattleMgr.Ins.curInstanceType != EInstanceType.instanceGuide)
                {
                    creatureInfoView.go_city.SetActive(true);
                }
                else
                {
                    creatureInfoView.go_city.SetActive(false);
                }

                creatureInfoView.go_soldier.SetActive(false);
                break;
            default:
                creatureInfoView.go_city.SetActive(false);
                creatureInfoView.go_soldier.SetActive(false);
                break;
        }

        // Labels the view's GameObject with the config name and uId, e.g. a uId of 42 gives the
        // name followed by :42.
        creatureInfoView.go.name = creatureOwner.creatureConfigVo.name + ":" + creatureOwner.uId;

        // HP bar, skill text and hit text start hidden; their timers in Update turn them on.
        creatureInfoView.pb_hp.SetActive(false);

        creatureInfoView.go_skill.SetActive(false);

        creatureInfoView.go_hit.SetActive(false);

        // Picks one of two foreground sprites for the wall HP bar: in the war scene by whether the
        // current war is a defence, elsewhere by whether selectInsType is 4.
        if (BattleMgr.Ins.curSceneType == ESceneType.threeKindomsWar)
        {
            if (ThreeKindomsWarData.Ins.IsDefendWar())
            {
                creatureInfoView.sp_city_hp_fg.SetSpriteName("ui_ty_0026_03");
            }
            else
            {
                creatureInfoView.sp_city_hp_fg.SetSpriteName("ui_ty_0026_01");
            }
        }
        else
        {
            if (InstanceData.Ins.selectInsType == 4)
            {
                creatureInfoView.sp_city_hp_fg.SetSpriteName("ui_ty_0026_03");
            }
            else
            {
                creatureInfoView.sp_city_hp_fg.SetSpriteName("ui_ty_0026_01");
            }
        }

        creatureInfoView.lbl_creature_name.Text = creatureOwner.creatureConfigVo.name;
        creatureInfoView.lbl_creature_name.SetActive(false);
        creatureInfoView.lbl_creature_leave_time.SetActive(false);

        // Creatures with mon_type 11 or 12 show the HP bar from the start, and UpdateHp keeps it
        // on for them.
        if (creatureOwner.creatureConfigVo.mon_type == 11 || creatureOwner.creatureConfigVo.mon_type == 12)
        {
            creatureInfoView.pb_hp.SetActive(true);
        }

        creatureInfoView.sp_boss_job_bg.SetActive(false);
        // Integer division keeps the leading digits, e.g. id 51200307 / 100000 = 512. Such
        // creatures show a job badge whose icon is set for job 1, 2 or 3; any other job leaves the
        // icon sprite unchanged.
        if (creatureOwner.creatureConfigVo.id / 100000 == 512)
        {
            int job = creatureOwner.creatureConfigVo.job;
            creatureInfoView.sp_boss_job_bg.SetActive(true);
            if (job == 1)
            {
                creatureInfoView.sp_boss_job_icon.SetSpriteName("icon_zd_0001_01");
            }
            else if( job == 2)
            {
                creatureInfoView.sp_boss_job_icon.SetSpriteName("icon_zd_0001_02");                
            }
            if (job == 3)
            {
                creatureInfoView.sp_boss_job_icon.SetSpriteName("icon_zd_0001_03");
            }
        }
    }

    /// <summary>
    /// Fills per-player details from the sprite message. The role card shows only in town, only
    /// when a fight role is found for vo.roleid and only when the creature belongs to a role other
    /// than the current one; the HP bar sprite then reflects whether vo's camp matches the player's
    /// camp.
    /// </summary>
    public void SetFightRole(SpriteMessageVo vo)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        FightRoleMessageVo fightRoleMessageVo = BattleData.Ins.GetCurSceneFightRole(vo.roleid);

        if (fightRoleMessageVo != null
            && RoleData.Ins.GetCurRole() != null 
            && BattleMgr.Ins.curSceneType == ESceneType.town
            && creatureOwner.roleId != RoleData.Ins.GetCurRole().roleid)
        {
            creatureInfoView.go_role_info.SetActive(true);
            // The sprite name is built from imageId, e.g. imageId 5 gives pic_ty_0003_05.
            creatureInfoView.sp_role_image.SetSpriteName("pic_ty_0003_0" + fightRoleMessageVo.imageId);
            creatureInfoView.lbl_role_name.Text = fightRoleMessageVo.rolename;
        }
        else
        {
            creatureInfoView.go_role_info.SetActive(false);
        }

        // isFriend is read again later by ShowSkill for the outline colour.
        isFriend = BattleMgr.Ins.IsSameBattleCamp(BattleData.Ins.GetPlayerBattleCamp(), vo.eGroupCamp);
        if (isFriend)
        {
            creatureInfoView.sp_hp_fg.SetSpriteName("border_zd_0009_02");
        }
        else
        {
            creatureInfoView.sp_hp_fg.SetSpriteName("border_zd_0009_01");
        }
    }

    /// <summary>
    /// Only queues the damage and its attacker; nothing is shown until UpdateHud drains the queue,
    /// and Update skips that while there is no view.
    /// </summary>
    public void EnqueueHud(HurtVo hurtVo, Creature creatureFire)
    {
        HudVo hudVo = new HudVo(hurtVo, creatureFire);
        hudVoQueue.Enqueue(hudVo);
    }

    /// <summary>
    /// Accepts only item ids 1000006 and 1000007; null is ignored and any other id is logged and
    /// dropped.
    /// </summary>
    public void EnqueueShowItem(ShowItemMessageVo showItemMessageVo)
    {
        if (showItemMessageVo != null)
        {
            if (showItemMessageVo.itemId == 1000006 ||
                showItemMessageVo.itemId == 1000007)
            {
                showItemVoQueue.Enqueue(showItemMessageVo);
            }
            else
            {
                LogUtil.LogError_sys("CreatureInfo EnqueueShowItem 不是经验，军功");
            }
        }
    }

    /// <summary>
    /// Per-frame driver that returns at once before Init or after Clear. UpdateHud runs before
    /// UpdateHp, so a hit that calls ShowHp shows the bar in the same frame.
    /// </summary>
    public void Update(float deltaTime)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        SyncPosition();

        UpdateHud(deltaTime);
        UpdateShowItem(deltaTime);
        UpdateSkill(deltaTime);
        UpdateHit(deltaTime);
        UpdateHp(deltaTime);
        UpdateSpeak(deltaTime);
    }

    /// <summary>
    /// Converts the head bind point's world position to NGUI space through CameraMgr; it needs
    /// tfBindPoint, so it relies on Init having run.
    /// </summary>
    private void SyncPosition()
    {
        worldPosition = tfBindPoint.position;
        creatureInfoView.go.transform.position = CameraMgr.Ins.WorldPointToNGUI(worldPosition);
    }

    /// <summary>
    /// Drains every queued damage event in one frame: shows hit text, decides whether to restart
    /// the HP bar timer and spawns a floating damage view in the container for creatureInfoType. It
    /// then advances all live damage views and removes those older than HUD_LIFE_TIME.
    /// </summary>
    private void UpdateHud(float deltaTime)
    {
        // hud
        while (hudVoQueue.Count > 0)
        {
            HudVo hudVo = hudVoQueue.Dequeue();

            // 双击
            if (hudVo.creatureFire != null
                && hudVo.hurtVo.HurtNum > 1)
            {
                hudVo.creatureFire.creatureInfo.ShowHit(EHitText.double_attack);
            }

            // Kill, miss and parry text appear over this creature; crit text appears over the
            // attacker and is skipped when there is no attacker.
            switch (hudVo.hurtVo.eHurtType)
            {
                case EHurtType.kill:
                    ShowHit(EHitText.kill);
                    break;
                case EHurtType.crit:
                    // 暴击
                    if (hudVo.creatureFire != null)
                    {
                        hudVo.creatureFire.creatureInfo.ShowHit(EHitText.crit);
                    }
                    break;
                case EHurtType.miss:
                    ShowHit(EHitText.miss);
                    break;
                case EHurtType.parry:
                    ShowHit(EHitText.parry);
                    break;
            }

            RoleMessageVo curRoleVo = RoleData.Ins.GetCurRole();

            // In simulation mode every hit restarts the HP bar timer; otherwise a current role is
            // required and one of the cases below must hold.
            if (Game.Ins.isSim)
            {
                ShowHp();
            }
            else if (curRoleVo != null)
            {
                // 需要显示血条的两种情况
                // 1.伤害
                //     1）自己受伤
                //     2）自己伤害
                //     3）DirectHurt 地裂波
                // 2.BOSS 砦 血条
                if (creatureOwner.creatureConfigVo.mon_type == 11 || creatureOwner.creatureConfigVo.mon_type == 12)
                {
                    ShowHp();
                }
                else if (creatureOwner.roleId == curRoleVo.roleid)
                {
                    ShowHp();
                }
                else if (hudVo.creatureFire != null && hudVo.creatureFire.roleId == curRoleVo.roleid)
                {
                    ShowHp();
                }
                else if (hudVo.hurtVo.isDirectHurt)
                {
                    ShowHp();
                }
            }

            // Returns null for the none type, so no damage view is created then.
            ComponentHudView view = AddHudView(creatureOwner.eGroupCamp);
            if (view != null)
            {
                // hpSign is 0 outside the country war; inside it attackers get 1 and every other
                // camp gets 2.
                view.hpSign = 0;
                if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
                {
                    view.hpSign = creatureOwner.eGroupCamp == EGroupCamp.attack ? 1 : 2;
                }
                view.Init(hudVo, creatureInfoType);
                hudViewList.Add(view);
            }
        }

        // Walks backwards so removing the current element does not shift the ones still to be
        // visited.
        for (int i = hudViewList.Count - 1; i >= 0; --i)
        {
            ComponentHudView view = hudViewList[i];
            view.Update(deltaTime);
            if (view.lifeTime > HUD_LIFE_TIME)
            {
                RemoveHudView(view);
                hudViewList.Remove(view);
            }
        }
    }

    /// <summary>
    /// Picks the parent for a new damage view by creatureInfoType. Soldiers and instance walls add
    /// to containers in their own view; town walls ask BattleMediator for a view, index 1 for
    /// attackers and 2 for defenders in the country war, and 0 otherwise, including any other camp
    /// in the country war.
    /// </summary>
    private ComponentHudView AddHudView(EGroupCamp groupCamp)
    {
        switch (creatureInfoType)
        {
            case ECreatureInfoType.soldier:
                return creatureInfoView.go_huds.AddItem<ComponentHudView>();
            case ECreatureInfoType.townCityWall:
                {
                    if (BattleMgr.Ins.curCityWarType == ECityWarType.CountryWar)
                    {
                        // 区分 伤害HUD 阵营
                        if (groupCamp == EGroupCamp.attack)
                        {
                            return MediatorManager.Ins.GetBaseMediator<BattleMediator>().AddHudView(1);
                        }
                        else
                        {
                            if (groupCamp == EGroupCamp.def)
                            {
                                return MediatorManager.Ins.GetBaseMediator<BattleMediator>().AddHudView(2);
                            }
                        }
                        
                    }
                    return MediatorManager.Ins.GetBaseMediator<BattleMediator>().AddHudView(0);
                }
            case ECreatureInfoType.instanceCityWall:
                // The first hit plays the wall effect on the wall HP bar's widget with a 2-second
                // life.
                if (cityWallHudEffect == null)
                {
                    // 雕血特效
                    cityWallHudEffect = Singleton<EffectManager>.Ins.PlayUiEffect("chengqiangdiaoxue", creatureInfoView.go_city_hud_effect.tf, creatureInfoView.sp_city_hp_fg.GetWidget(), 2f, true);
                }
                return creatureInfoView.go_city_huds.AddItem<ComponentHudView>();
        }
        // Reached for the none type.
        return null;
    }

    /// <summary>
    /// Must use the same container AddHudView chose, so it switches on the same type; the none type
    /// has nothing to remove.
    /// </summary>
    private void RemoveHudView(ComponentHudView view)
    {
        switch (creatureInfoType)
        {
            case ECreatureInfoType.soldier:
                creatureInfoView.go_huds.RemoveItem(view);
                break;
            case ECreatureInfoType.townCityWall:
                MediatorManager.Ins.GetBaseMediator<BattleMediator>().RemoveHudView(view);
                break;
            case ECreatureInfoType.instanceCityWall:
                creatureInfoView.go_city_huds.RemoveItem(view);
                break;
        }
    }

    /// <summary>
    /// Releases at most one reward popup per SHOW_ITEM_INTERVAL_TIME, measured with Time.time
    /// rather than deltaTime, so three queued items appear about 0, 0.1 and 0.2 seconds apart, each
    /// on the first frame past the interval. Live popups are advanced and removed once older than
    /// SHOW_ITEM_LIFE_TIME.
    /// </summary>
    private void UpdateShowItem(float deltaTime)
    {
        //show item
        if (showItemVoQueue.Count != 0)
        {
            if (Time.time - lastShowItemStartTime >= SHOW_ITEM_INTERVAL_TIME)
            {
                lastShowItemStartTime = Time.time;

                ShowItemMessageVo showItemVo = showItemVoQueue.Dequeue();
                ComponentShowItemView view = creatureInfoView.go_show_item.AddItem<ComponentShowItemView>();
                view.lbl_show_item.FontSize = 20;
                view.lbl_show_item_num.FontSize = 20;
                // Item 1000006 takes its colours from the role's expRate; the other accepted id
                // always uses the same colours as the middle rate band.
                if (showItemVo.itemId == 1000006)
                {
                    // 军功
                    view.lbl_show_item.Text = Language.GetTextByLanguageId(258);

                    // 根据经验倍率修改经验颜色
                    if (RoleData.Ins.GetCurRole() != null)
                    {
                        float rate = RoleData.Ins.GetCurRole().expRate;
                        // Three bands: rate 1.0 or more, rate above 0.1 but below 1.0 (e.g. 0.5),
                        // and rate 0.1 or less each get their own gradient. With no current role
                        // the labels keep whatever colours the view already had.
                        if (rate >= 1.0f)
                        {
                            view.lbl_show_item.uiLabel.gradientTop = Const.GetColor("f4ffe1");
                            view.lbl_show_item.uiLabel.gradientBottom = Const.GetColor("32991a");
                            view.lbl_show_item_num.uiLabel.gradientTop = Const.GetColor("f4ffe1");
                            view.lbl_show_item_num.uiLabel.gradientBottom = Const.GetColor("32991a");
                        }
                        else if (rate > 0.1f)
                        {
                            view.lbl_show_item.uiLabel.gradientTop = Const.GetColor("fffde1");
                            view.lbl_show_item.uiLabel.gradientBottom = Const.GetColor("cf8300");
                            view.lbl_show_item_num.uiLabel.gradientTop = Const.GetColor("fffde1");
                            view.lbl_show_item_num.uiLabel.gradientBottom = Const.GetColor("cf8300");
                        }
                        else
                        {
                            view.lbl_show_item.uiLabel.gradientTop = Const.GetColor("e4e4e4");
                            view.lbl_show_item.uiLabel.gradientBottom = Const.GetColor("626059");
                            view.lbl_show_item_num.uiLabel.gradientTop = Const.GetColor("e4e4e4");
                            view.lbl_show_item_num.uiLabel.gradientBottom = Const.GetColor("626059");
                        }
                    }
                }
                else
                {
                    // 功勋
                    view.lbl_show_item.Text = Language.GetTextByLanguageId(336);

                    view.lbl_show_item.uiLabel.gradientTop = Const.GetColor("fffde1");
                    view.lbl_show_item.uiLabel.gradientBottom = Const.GetColor("cf8300");
                    view.lbl_show_item_num.uiLabel.gradientTop = Const.GetColor("fffde1");
                    view.lbl_show_item_num.uiLabel.gradientBottom = Const.GetColor("cf8300");
                }
                
                // The amount is shown with a plus sign, e.g. itemNum 15 gives +15.
                view.lbl_show_item_num.Text = "+" + showItemVo.itemNum;
                view.Init(0);
                showItemViewList.Add(view);
            }
        }

        for (int i = showItemViewList.Count - 1; i >= 0; --i)
        {
            ComponentShowItemView view = showItemViewList[i];
            view.Update(deltaTime);
            if (view.lifeTime > SHOW_ITEM_LIFE_TIME)
            {
                creatureInfoView.go_show_item.RemoveItem(view);
                showItemViewList.Remove(view);
            }
        }
    }

    /// <summary>
    /// Shows the skill text while skillLifeTime is positive; ShowSkill sets it to SKILL_DURATION,
    /// so the text lasts about 2 seconds of summed deltaTime.
    /// </summary>
    private void UpdateSkill(float deltaTime)
    {
        if (skillLifeTime > 0)
        {
            skillLifeTime -= deltaTime;
            creatureInfoView.go_skill.SetActive(true);
        }
        else
        {
            creatureInfoView.go_skill.SetActive(false);
        }
    }

    /// <summary>
    /// Same countdown as the skill text, lasting HIT_DURATION (0.8 seconds) after the latest
    /// ShowHit.
    /// </summary>
    private void UpdateHit(float deltaTime)
    {
        if (hitLifeTime > 0)
        {
            hitLifeTime -= deltaTime;
            creatureInfoView.go_hit.SetActive(true);
        }
        else
        {
            creatureInfoView.go_hit.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes both HP bars every frame from current over max health, e.g. 300 of 1200 gives
    /// 0.25. The soldier bar shows only while hpLifeTime (5 seconds after the last ShowHp) runs and
    /// health is above zero; creatures with mon_type 11 or 12 override this and keep it on.
    /// </summary>
    private void UpdateHp(float deltaTime)
    {
        float curHp = creatureOwner.attributeGroup.GetAttribute(ECreatureAttributeType.HEALTH);
        float maxHp = creatureOwner.attributeGroup.GetBoundAttribute(ECreatureAttributeType.HEALTH).Max;
        float persent = curHp / maxHp;
        creatureInfoView.pb_hp.SetValue(persent);
        creatureInfoView.pb_city_hp.SetValue(persent);

        if (hpLifeTime > 0)
        {
            hpLifeTime -= deltaTime;
            if (persent <= 0f)
            {
                creatureInfoView.pb_hp.SetActive(false);
            }
            else
            {
                creatureInfoView.pb_hp.SetActive(true);
            }            
        }
        else
        {
            creatureInfoView.pb_hp.SetActive(false);
        }

        // 怪物血条单独处理
        if (creatureOwner.creatureConfigVo.mon_type == 11 || creatureOwner.creatureConfigVo.mon_type == 12)
        {
            creatureInfoView.pb_hp.SetActive(true);
        }
    }

    /// <summary>
    /// The bubble stays on while speakLifeTime counts down from the time given to ShowSpeak.
    /// </summary>
    private void UpdateSpeak(float deltaTime)
    {
        if (speakLifeTime > 0)
        {
            speakLifeTime -= deltaTime;
            creatureInfoView.go_speak.SetActive(true);
        }
        else
        {
            creatureInfoView.go_speak.SetActive(false);
        }
    }

    /// <summary>
    /// Restarts rather than extends the bar timer, so repeated hits keep it at 5 seconds from the
    /// latest hit.
    /// </summary>
    private void ShowHp()
    {
        hpLifeTime = HP_DURATION;
    }

    /// <summary>
    /// Shows the localised skill name over the creature for SKILL_DURATION, outlined in one colour
    /// for friends and another for enemies. immune is redirected to hit text, and unlisted values
    /// show nothing. For the current role's own leader in town or the guide instance it also
    /// schedules an experience popup.
    /// </summary>
    public void ShowSkill(ESkillText eSkillText)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        string strSkill = string.Empty;
        switch (eSkillText)
        {
            case ESkillText.chongfeng:
                strSkill = Language.GetTextByLanguageId(468);
                break;
            case ESkillText.fangwei:
                strSkill = Language.GetTextByLanguageId(469); 
                break;
            case ESkillText.fuji:
                strSkill = Language.GetTextByLanguageId(470);
                break;
            case ESkillText.huoshi:
                strSkill = Language.GetTextByLanguageId(471);
                break;
            case ESkillText.jixing:
                strSkill = Language.GetTextByLanguageId(472);
                break;
            case ESkillText.qishe:
                strSkill = Language.GetTextByLanguageId(473);
                break;
            case ESkillText.immune:
                ShowHit(EHitText.immue);
                return;
            default:
                return;
        }

        creatureInfoView.lbl_skill.Text = strSkill;
        if (isFriend)
        {
            creatureInfoView.lbl_skill.uiLabel.effectColor = Const.GetColor("1251D1");
        }
        else
        {
            creatureInfoView.lbl_skill.uiLabel.effectColor = Const.GetColor("CC1E17");
        }

        skillLifeTime = SKILL_DURATION;

        // 战场地块战斗内计算经验加成
        if (BattleMgr.Ins.curSceneType == ESceneType.town
            || BattleMgr.Ins.curInstanceType == EInstanceType.instanceGuide)
        {
            if (RoleData.Ins.GetCurRole() != null && creatureOwner.roleId == RoleData.Ins.GetCurRole().roleid)
            {
                int star = 0;
                TownVo tVo = WorldData.Ins.GetTown(BattleMgr.Ins.curSceneId);
                if (tVo != null && tVo.messageVo != null)
                {
                    star = tVo.messageVo.star;
                }
                LeaderConfigVo leaderConfigVo = creatureOwner.creatureConfigVo as LeaderConfigVo;
                if (leaderConfigVo != null)
                {
                    // 兵种会技能 加经验
                    if (leaderConfigVo.eArmyType == EArmyType.che
                        || eSkillText != ESkillText.jixing)
                    {
                        // Example: tactic_exp 20, star rate 1.5, expRate 1.0 and multiplier 1.0
                        // give 30.0; the int cast truncates, so 12.9 would show as 12.
                        float expAdd = leaderConfigVo.tactic_exp
                                        * GetCityStarExpRate(star)
                                        * RoleData.Ins.GetCurRole().expRate * BuildingTechnologyData.Ins.TacticsExpMultiplying;
                        ShowItemMessageVo showItemMessage = new ShowItemMessageVo();
                        showItemMessage.itemId = 1000006;
                        showItemMessage.itemNum = (int)expAdd;
                        // The popup is queued after SKILL_DURATION, once the skill text has timed
                        // out; if Clear has run by then the item is queued but not shown unless
                        // Init runs again.
                        TimerMgr.Ins.AddTimer((args) => 
                        {
                            EnqueueShowItem(showItemMessage); 
                        }, SKILL_DURATION, TimerMgr.eTaskType.OneTime, 0, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps the hit sprite and restarts the 0.8-second hit timer; a newer hit replaces an older
    /// one, and a value with no case sets an empty sprite name.
    /// </summary>
    public void ShowHit(EHitText eHitText)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        string strHit = string.Empty;
        switch (eHitText)
        {
            case EHitText.kill:
                strHit = "word_zd_0020_01";
                break;
            case EHitText.crit:
                strHit = "word_zd_0024_01";
                break;
            case EHitText.double_attack:
                strHit = "word_zd_0021_01";
                break;
            case EHitText.miss:
                strHit = "word_zd_0022_01";
                break;
            case EHitText.parry:
                strHit = "word_zd_0023_01";
                break;
            case EHitText.immue:
                strHit = "word_zd_0026_01";
                break;
        }

        creatureInfoView.sp_hit.SetSpriteName(strHit);
        hitLifeTime = HIT_DURATION;
    }

    /// <summary>
    /// Maps town star 0, 1 and 2 to configured rates; any other value, such as 3 or -1, falls back
    /// to the star-0 rate, as does a missing town in ShowSkill because star then stays 0.
    /// </summary>
    private float GetCityStarExpRate(int star)
    {
        switch (star)
        {
            case 0:
                return Singleton<CurConfigManager>.Ins.CityStar0ExpRate;
            case 1:
                return Singleton<CurConfigManager>.Ins.CityStar1ExpRate;
            case 2:
                return Singleton<CurConfigManager>.Ins.CityStar2ExpRate;
            default:
                break;
        }
        // 0级
        return Singleton<CurConfigManager>.Ins.CityStar0ExpRate;
    }

    /// <summary>
    /// Shows the label and leaves it shown; within this class only Init hides it again.
    /// </summary>
    public void ShowLeaveLastTime(string lastTime)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        creatureInfoView.lbl_creature_leave_time.SetActive(true);
        creatureInfoView.lbl_creature_leave_time.Text = lastTime;
    }

    /// <summary>
    /// Turns the bubble on at once instead of waiting for UpdateSpeak, and sets the background
    /// width to the label width plus 30 while keeping its height, e.g. a 120-wide label gives a
    /// 150-wide bubble.
    /// </summary>
    public void ShowSpeak(string content, float time)
    {
        if (creatureInfoView == null)
        {
            return;
        }

        speakLifeTime = time;

        creatureInfoView.go_speak.SetActive(true);

        creatureInfoView.lbl_speak.Text = content;
        creatureInfoView.sp_speak.Size = new Vector2(creatureInfoView.lbl_speak.Size.x + 30, creatureInfoView.sp_speak.Size.y);
    }

    /// <summary>
    /// Removes live damage views through RemoveHudView so town-wall views go back to
    /// BattleMediator, drops pending damage events and returns the view to ComponentManager;
    /// nulling the field makes later calls return early.
    /// </summary>
    public void Clear()
    {
        if (creatureInfoView == null)
        {
            return;
        }

        for (int i = hudViewList.Count - 1; i >= 0; --i)
        {
            ComponentHudView view = hudViewList[i];
            RemoveHudView(view);
            hudViewList.Remove(view);
        }
        hudVoQueue.Clear();

        if (creatureInfoView != null)
        {
            ComponentManager.Ins.RemoveComponentView(creatureInfoView);
            creatureInfoView = null;
        }       
    }
}
