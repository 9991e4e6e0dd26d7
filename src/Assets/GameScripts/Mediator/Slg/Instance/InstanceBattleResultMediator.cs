/*
 * Shows the result panel after an instance, arena, expedition or three-kingdoms battle, then sends
 * the player back to the screens they came from. OpenUIByBattleType opens the panel and picks a
 * refresh method by scene type. Each refresh reads the win flag and reward lists from InstanceData
 * or ExpeditionData. On a win it fills the scroll panel with reward items; on a loss it fills it
 * with four failure items. For an arena win, RefreshUIByInstance shows the next-level text and the
 * exp bonus gain instead of the item list. The confirm and open-level buttons both leave the
 * battle through BattleMgr.ExitBattle, after reopening the screens that match
 * BattleMgr.curSceneType.
 */
using System;
using System.Collections.Generic;

public class InstanceBattleResultMediator : BaseMediator
{
    //胜负状况
    private CSprite sp_player_icon;
    private CGameObject go_result_win;
    private CGameObject go_result_lost;
    private CLabel lbl_title;
    private CButton btn_sure;
    private CScrollPanel spl_items;
	
    private CGrid grid_arean_reward;
    private CButton btn_openLevel_icon;
    private CLabel lbl_openLevel;
    private CButton btn_expAdd_icon;
    private CLabel lbl_expAdd_num;
	private CSprite sp_baoCan_icon;
	
	private CSprite sp_border_bg;
	private CLabel lbl_sure;

    public InstanceBattleResultMediator()
	{
		
	}

	/// <summary>
	/// The prefab path has to contain the component names that GetCom looks up.
	/// </summary>
	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/instance/panel_instance_result");
	}

    /// <summary>
    /// Each lookup uses the typed name string from the prefab. With 'as', a component of the wrong
    /// type comes back as null, and the later calls on that field would then fail.
    /// </summary>
    protected override void GetCom()
    {
        sp_player_icon = panel.GetCom("(Sprite)sp_player_icon") as CSprite;
        lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
        btn_sure = panel.GetCom("(Button)btn_sure") as CButton;
        spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
        go_result_win = panel.GetCom("(GameObject)go_result_win");
        go_result_lost = panel.GetCom("(GameObject)go_result_lost");
		
		grid_arean_reward = panel.GetCom("(Grid)grid_arean_reward") as CGrid;
        btn_openLevel_icon = panel.GetCom("(Button)btn_openLevel_icon") as CButton;
        lbl_openLevel = panel.GetCom("(Label)lbl_openLevel") as CLabel;
        btn_expAdd_icon = panel.GetCom("(Button)btn_expAdd_icon") as CButton;
        lbl_expAdd_num = panel.GetCom("(Label)lbl_expAdd_num") as CLabel;
		sp_baoCan_icon = panel.GetCom("(Sprite)sp_baoCan_icon") as CSprite;
		sp_border_bg = panel.GetCom("(Sprite)sp_border_bg") as CSprite;
        lbl_sure = panel.GetCom("(Label)lbl_sure") as CLabel;
    }

    /// <summary>
    /// GetCom must run first, because every following line uses the fields it fills.
    /// </summary>
    protected override void Init()
    {
        GetCom();
        SetFix(92);
        btn_sure.SetClickDelegate(ClickBtnSure);
        btn_openLevel_icon.SetClickDelegate(ClickOpenLevel);
		
		// The win and loss effects are both started here, one on each result object. Which one the
		// player sees depends on which object the refresh method activates.
		Singleton<EffectManager>.Ins.PlayUiEffect("fuben_shengli", go_result_win.tf, sp_border_bg.GetWidget());
		Singleton<EffectManager>.Ins.PlayUiEffect("fuben_shibai", go_result_lost.tf, sp_border_bg.GetWidget());
        lbl_sure.Text = Language.GetTextByLanguageId(1);
    }

    /// <summary>
    /// The panel is opened first and then filled. The arena case has no branch of its own: it
    /// reaches RefreshUIByInstance through the instance type, and that method checks
    /// BattleMgr.curSceneType. Scene types not listed here open the panel without refreshing it.
    /// </summary>
    public void OpenUIByBattleType(ESceneType type)
    {
        Open();
        if (type == ESceneType.instance)
        {
            RefreshUIByInstance();
        }
        else if (type == ESceneType.expedition)
        {
            RefreshUIByExpedition();
        }
        else if (type == ESceneType.threeKindomsWar)
        {
            RefreshUIByThreeKindomsWar();
        }
    }

    /// <summary>
    /// While the guide battle is unfinished, this only sends guide step 6. It neither reopens
    /// screens nor exits the battle. Otherwise it reopens the screens for the current scene type,
    /// opens MilitaryExploitsMediator, and exits the battle. Expedition has no branch, so only
    /// MilitaryExploitsMediator is opened for it.
    /// </summary>
    public void CloseAndOpen()
    {
        Close();
        if (GuideMgr.Ins.IsGuideBattleComplete() == false)
        {
            GuideMgr.Ins.SendGuildOpt(6, 0, 0, 0);
        }
        else
        {
            if (BattleMgr.Ins.curSceneType == ESceneType.arena)
            {
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
            }
            else if (BattleMgr.Ins.curSceneType == ESceneType.instance)
            {
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
            }
            else if (BattleMgr.Ins.curSceneType == ESceneType.threeKindomsWar)
            {
                MediatorManager.Ins.GetBaseMediator<InstanceMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<ThreeKindomsWarMediator>().Open();
                MediatorManager.Ins.GetBaseMediator<ThreeKindomsLevelMediator>().Open();
            }
            MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().Open();
			BattleMgr.Ins.ExitBattle(BattleMgr.Ins.battleSceneId);
        }
    }

    /// <summary>
    /// curSceneType is read after CloseAndOpen has run, so the battle UI is shown only when the
    /// scene type is town at that point.
    /// </summary>
    private void ClickBtnSure(CButton resource)
    {
        CloseAndOpen();
        if (BattleMgr.Ins.curSceneType == ESceneType.town)
        {
            MediatorManager.Ins.GetBaseMediator<BattleMediator>().ShowUIByBattleType();
        }
    }

    /// <summary>
    /// Does nothing until the guide is complete. After that it leaves the battle, then opens the
    /// arena only if the player's current main task has a next level.
    /// </summary>
    private void ClickOpenLevel(CButton resource)
    {
        if (GuideMgr.Ins.IsGuideComplete() == false)
        {
            return;
        }
        Close();
        MediatorManager.Ins.GetBaseMediator<MilitaryExploitsMediator>().Open();

		BattleMgr.Ins.ExitBattle(BattleMgr.Ins.battleSceneId);

        int lastUnlockMainTaskId = 0;
        // A role whose lastUnlockMainTaskId is 0 falls back to a fixed task id, so the lookup
        // below always has an id.
        if (RoleData.Ins.GetCurRole().lastUnlockMainTaskId == 0)
        {
            lastUnlockMainTaskId = 501001;
        }
        else
        {
            lastUnlockMainTaskId = RoleData.Ins.GetCurRole().lastUnlockMainTaskId;
        }

        InstanceMainTaskConfigVo nextArenaConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(lastUnlockMainTaskId);
        // The arena opens only when the task config exists and its nextid is not 0. A missing
        // config or nextid 0 shows tip text 119 instead.
        if (nextArenaConfigVo != null && nextArenaConfigVo.nextid != 0)
        {
            MediatorManager.Ins.GetBaseMediator<ArenaMediator>().Open();
        }
        else
        {
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(119));
        }
    }

    /// <summary>
    /// Turns the gap between expup and the role's level into an exp rate. The gap is clamped to the
    /// range -7 to 2 and then looked up in DicLevelDifArenaExpRate. For example, expup 30 at level
    /// 40 gives -10, clamped to -7; expup 45 at level 40 gives 5, clamped to 2. A missing key logs
    /// an error and gives 1, and a missing role also gives 1.
    /// </summary>
    private float GetExpRate(int expup)
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            int levelDif = expup - roleMessageVo.level;
            if (levelDif < -7)
            {
                levelDif = -7;
            }
            if (levelDif > 2)
            {
                levelDif = 2;
            }
            float rate = 1f;
            if (Singleton<CurConfigManager>.Ins.DicLevelDifArenaExpRate.ContainsKey(levelDif))
            {
                rate = Singleton<CurConfigManager>.Ins.DicLevelDifArenaExpRate[levelDif];
            }
            else
            {
                LogUtil.LogError_sys("找不到经验加成系数：" + levelDif);
            }
            return rate;
        }
        return 1f;
    }

    /// <summary>
    /// Fills the panel for an instance or arena result from InstanceData. The player's portrait is
    /// white on a win and gray on a loss.
    /// </summary>
    private void RefreshUIByInstance()
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            // The sprite name is the prefix plus imageId, so imageId 3 gives "pic_rwyh_0001_03".
            sp_player_icon.SetSpriteName("pic_rwyh_0001_0" + roleMessageVo.imageId);
        }
		
		// The treasure icon belongs to expeditions only, so it is always hidden here.
		sp_baoCan_icon.SetActive(false);
		
        if (InstanceData.Ins.isWin)
        {
            sp_player_icon.SetSpriteColor(UnityEngine.Color.white);
            // The list is cleared before new items are added, so reopening the panel does not
            // stack old rewards.
            spl_items.ClearItem();
            List<ShowItemMessageVo> resultList = InstanceData.Ins.itemRewardList;
            for (int i = 0; i < resultList.Count; i++)
            {
                ComponentItemView uv = spl_items.AddItem<ComponentItemView>();
                uv.ShowItem(resultList[i].itemId, resultList[i].itemNum);
            }
            spl_items.Reposition(true);
            go_result_win.SetActive(true);
            go_result_lost.SetActive(false);
            lbl_title.Text = Language.GetTextByLanguageId(123);
            // The color is RGB (250, 188, 68) scaled into Unity's 0 to 1 range.
            lbl_title.SetColor(new UnityEngine.Color(250f/255f, 188f/255f, 68f/255f));

            // For an arena win, the reward list is still built but hidden, and the grid with
            // next-level and exp info is shown instead.
            if (BattleMgr.Ins.curSceneType == ESceneType.arena) //竞技场
            {
                grid_arean_reward.SetActive(true);
                spl_items.SetActive(false);
                // The arena config is found through the id of the arena the player last clicked in
                // ArenaData.
                InstanceMainTaskConfigVo curArenaConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(ArenaData.Ins.curClickArenaVo.id);
                if (curArenaConfigVo != null)
                {
                    // nextid 0 marks the last arena level, so text 124 is shown and no exp bonus
                    // is computed.
                    if (curArenaConfigVo.nextid == 0)
                    {
                        lbl_openLevel.Text = Language.GetTextByLanguageId(124);
                    }
                    else
                    {
                        InstanceMainTaskConfigVo nextArenaConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(curArenaConfigVo.nextid);
                        if (nextArenaConfigVo != null)
                        {
                            lbl_openLevel.Text = Language.GetTextByLanguageId(125, nextArenaConfigVo.name);
                            // protid points to the previous arena level. The bonus shown is how
                            // much the current level's rate exceeds the previous one's.
                            InstanceMainTaskConfigVo lastArenaConfigVo = ConfigManager.Ins.Get<InstanceMainTaskConfigVo>(curArenaConfigVo.protid);
                            if (lastArenaConfigVo != null)
                            {
                                // The rate difference is scaled to a percent and rounded. With
                                // rates 1.2 and 1.1, the difference 0.1 becomes "+10%".
                                string addString = "+" + Math.Round((GetExpRate(curArenaConfigVo.expup) - GetExpRate(lastArenaConfigVo.expup)) * 100) + "%";
                                lbl_expAdd_num.Text = Const.GetColorString(Language.GetTextByLanguageId(126), Const.whiteTextColor) +
                                                                    Const.GetColorString(addString, Const.greenTextColor);
                            }
                            else
                            {
                                // With no previous level config, the baseline level comes from the
                                // parameter of config 3224 and is fed to GetExpRate in place of
                                // the previous expup.
                                CurConfigConfigVo curConfigConfigVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3224);
                                if (curConfigConfigVo != null)
                                {
                                    int arenaFirstLevel = GameUtil.IntParse(curConfigConfigVo.parameter);
                                    string addString = "+" + Math.Round((GetExpRate(curArenaConfigVo.expup) - GetExpRate(arenaFirstLevel)) * 100) + "%";
                                    lbl_expAdd_num.Text = Const.GetColorString(Language.GetTextByLanguageId(126), Const.whiteTextColor) +
                                                                    Const.GetColorString(addString, Const.greenTextColor);
                                }
                            }
                        }
                    }
                }
            }
            else  //副本
            {
                // A plain instance win shows the reward list and hides the arena grid.
                grid_arean_reward.SetActive(false);
                spl_items.SetActive(true);
            }
        }
        else
        {
            sp_player_icon.SetSpriteColor(UnityEngine.Color.gray);
            spl_items.ClearItem();
            //-------------------启用失败Item-------
            for (int i = 0; i < 4; i++)
            {
                // Four failure items are created with indexes 0 to 3. RefreshUI(i) fills each one
                // by its index, and each button is wired to that item's own BtnClick.
                ComponentInsFailItemView uv = spl_items.AddItem<ComponentInsFailItemView>();
                uv.RefreshUI(i);
                uv.btn_item_icon.SetClickDelegate(uv.BtnClick);
            }

            spl_items.Reposition(true);
            go_result_win.SetActive(false);
            go_result_lost.SetActive(true);
            lbl_title.Text = Language.GetTextByLanguageId(127);
            lbl_title.SetColor(new UnityEngine.Color(197f/255f, 197f/255f, 197f/255f));
            // On a loss the arena grid is hidden even in the arena, so only the failure items
            // show.
            grid_arean_reward.SetActive(false);
            spl_items.SetActive(true);
        }
    }
	
	/// <summary>
	/// Same layout as the instance result, but it reads ExpeditionData and never shows the arena
	/// grid.
	/// </summary>
	private void RefreshUIByExpedition()
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            sp_player_icon.SetSpriteName("pic_rwyh_0001_0" + roleMessageVo.imageId);
        }
       grid_arean_reward.SetActive(false);
       spl_items.SetActive(true);
	   // The treasure icon is visible only when ExpeditionData.baocangState is set. Its sprite is
	   // then picked by the win or loss branch below.
	   if(ExpeditionData.Ins.baocangState)
	   {
		   sp_baoCan_icon.SetActive(true);
	   }
	   else
	   {
		   sp_baoCan_icon.SetActive(false);
	   }
	   
       if (ExpeditionData.Ins.isWin)
        {
			sp_baoCan_icon.SetSpriteName("word_yz_0001_01");
			
            sp_player_icon.SetSpriteColor(UnityEngine.Color.white);
            spl_items.ClearItem();
            List<ShowItemMessageVo> resultList = ExpeditionData.Ins.itemRewardList;
            for (int i = 0; i < resultList.Count; i++)
            {
                ComponentItemView uv = spl_items.AddItem<ComponentItemView>();
                uv.ShowItem(resultList[i].itemId, resultList[i].itemNum);
            }
            spl_items.Reposition(true);
            go_result_win.SetActive(true);
            go_result_lost.SetActive(false);
            lbl_title.Text = Language.GetTextByLanguageId(123);
            lbl_title.SetColor(new UnityEngine.Color(250f/255f, 188f/255f, 68f/255f));
        }
        else
        {
			sp_baoCan_icon.SetSpriteName("word_yz_0002_01");
			
            sp_player_icon.SetSpriteColor(UnityEngine.Color.gray);
            spl_items.ClearItem();
            //-------------------启用失败Item-------
            for (int i = 0; i < 4; i++)
            {
                ComponentInsFailItemView uv = spl_items.AddItem<ComponentInsFailItemView>();
                uv.RefreshUI(i);
                uv.btn_item_icon.SetClickDelegate(uv.BtnClick);
            }

            spl_items.Reposition(true);
            go_result_win.SetActive(false);
            go_result_lost.SetActive(true);
            lbl_title.Text = Language.GetTextByLanguageId(127);
            lbl_title.SetColor(new UnityEngine.Color(197f/255f, 197f/255f, 197f/255f));
            grid_arean_reward.SetActive(false);
            spl_items.SetActive(true);
        }
    }

    /// <summary>
    /// Three-kingdoms results list the extra rewards first, each tagged with text 128, followed by
    /// the normal rewards. Both lists come from InstanceData, which DuplicateFightOverNotifyReceive
    /// fills for this scene type.
    /// </summary>
    private void RefreshUIByThreeKindomsWar()
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            sp_player_icon.SetSpriteName("pic_rwyh_0001_0" + roleMessageVo.imageId);
        }
        sp_baoCan_icon.SetActive(false);

        if (InstanceData.Ins.isWin)
        {
            sp_player_icon.SetSpriteColor(UnityEngine.Color.white);
            spl_items.ClearItem();
            // itemExtraRewardList is read without a null check, so it has to be set whenever isWin
            // is true for this scene type.
            List<ShowItemMessageVo> resultList1 = InstanceData.Ins.itemExtraRewardList;
            for (int i = 0; i < resultList1.Count; i++)
            {
                ComponentItemView uv = spl_items.AddItem<ComponentItemView>();
                uv.ShowItem(resultList1[i].itemId, resultList1[i].itemNum, 1f, Language.GetTextByLanguageId(128));
            }
            List<ShowItemMessageVo> resultList = InstanceData.Ins.itemRewardList;
            for (int i = 0; i < resultList.Count; i++)
            {
                ComponentItemView uv = spl_items.AddItem<ComponentItemView>();
                uv.ShowItem(resultList[i].itemId, resultList[i].itemNum);
            }
            spl_items.Reposition(true);
            go_result_win.SetActive(true);
            go_result_lost.SetActive(false);
            lbl_title.Text = Language.GetTextByLanguageId(123);
            lbl_title.SetColor(new UnityEngine.Color(250f / 255f, 188f / 255f, 68f / 255f));
            grid_arean_reward.SetActive(false);
            spl_items.SetActive(true);
        }
        else
        {
            sp_player_icon.SetSpriteColor(UnityEngine.Color.gray);
            spl_items.ClearItem();
            //-------------------启用失败Item-------
            for (int i = 0; i < 4; i++)
            {
                ComponentInsFailItemView uv = spl_items.AddItem<ComponentInsFailItemView>();
                uv.RefreshUI(i);
                uv.btn_item_icon.SetClickDelegate(uv.BtnClick);
            }

            spl_items.Reposition(true);
            go_result_win.SetActive(false);
            go_result_lost.SetActive(true);
            lbl_title.Text = Language.GetTextByLanguageId(127);
            lbl_title.SetColor(new UnityEngine.Color(197f / 255f, 197f / 255f, 197f / 255f));
            grid_arean_reward.SetActive(false);
            spl_items.SetActive(true);
        }
    }
}
