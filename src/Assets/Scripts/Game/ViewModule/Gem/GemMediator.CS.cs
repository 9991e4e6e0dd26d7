/*
 * The gem upgrade screen. FirstOpen builds one ComponentGemView row per owned gem, keyed by gem id
 * in dicGemId_View, with every row checkbox in one shared group. Checking a row stores its id in
 * currentSelectGemId, and ShowGemUpgradeInfo then fills the before/after attribute views, the cost
 * text, the success rate and the button states. The buttons send a One or Ten upgrade request
 * through GemData. GemLvUpResult applies a manual result at once. An automatic result (operation
 * 1) is replayed by Update as ten steps 0.2 s apart while a mask blocks input, and GemData is
 * updated by a 3 s timer. GemData's updateGemDelegate calls UpdateGemInfo to refresh a row.
 */
using System.Collections.Generic;

public class GemMediator : BaseMediator
{

	#region UI 变量

	private CButton btn_help;
	private CButton btn_close;
	private CScrollPanel spl_gems;
	private CSprite sp_select_gem;
	private CGameObject go_can_lvlup;
	private CGameObject go_success_rate;
	private CLabel lbl_success_rate;
	private CGameObject go_before;
	private CGameObject go_after;
	private CGrid grid_btn;
	private CButton btn_auto_lvlup;
	private CLabel lbl_auto_lvlup;
	private CButton btn_lvlup;
	private CLabel lbl_lvlup;
	private CGameObject go_max_level;
	#endregion

	#region 内部成员
	/// <summary>
	/// Passed to every row checkbox through SetGroup, so all gem rows share one group.
	/// </summary>
	private readonly List<CCheckbox> gemCheckboxGroup = new List<CCheckbox>();
	/// <summary>
	/// Maps a gem id to its row. GemStateChange, UpdateGemInfo and the replay in Update all find
	/// rows through this map.
	/// </summary>
	private Dictionary<int, ComponentGemView> dicGemId_View = new Dictionary<int, ComponentGemView>();

	private const float LEVEL_UP_INTERVAL = 0.2f;

	private ComponentGemAttributeView before;
	private ComponentGemAttributeView after;

	/// <summary>
	/// 0 means no gem is selected, and ShowGemUpgradeInfo returns early on 0.
	/// </summary>
	private int currentSelectGemId;

	/// <summary>
	/// 0 means no replay is running. Values 1 to 10 are the step of an automatic upgrade that
	/// Update shows next.
	/// </summary>
	private int curLvUpResultIndex;
	private float lvUpTimer;

	/// <summary>
	/// Replay state set by GemLvUpResult: the source gem, its successor, the count used per step
	/// and the step numbers that fail.
	/// </summary>
	private int curGemId;
	private int nextGemId;
	private int curGemExpend;
	private List<int> failIndexList = new List<int>();

	#endregion


	#region 系统函数

	public GemMediator() { }

	public override void LoadWin()
	{
		this.LoadWinPrefab("panel/slg/gem/panel_gem");
	}

	protected override void GetCom()
	{
		this.btn_help = panel.GetCom("(Button)btn_help") as CButton;
		this.btn_close = panel.GetCom("(Button)btn_close") as CButton;
		this.spl_gems = panel.GetCom("(ScrollPanel)spl_gems") as CScrollPanel;
		this.sp_select_gem = panel.GetCom("(Sprite)sp_select_gem") as CSprite;
		this.go_can_lvlup = panel.GetCom("(GameObject)go_can_lvlup");	
		this.go_success_rate = panel.GetCom("(GameObject)go_success_rate");
		this.lbl_success_rate = panel.GetCom("(Label)lbl_success_rate") as CLabel;
		this.go_before = panel.GetCom("(GameObject)go_before");
		this.go_after = panel.GetCom("(GameObject)go_after");
		this.grid_btn = panel.GetCom("(Grid)grid_btn") as CGrid;
		this.btn_auto_lvlup = panel.GetCom("(Button)btn_auto_lvlup") as CButton;
		this.lbl_auto_lvlup = panel.GetCom("(Label)lbl_auto_lvlup") as CLabel;
		this.btn_lvlup = panel.GetCom("(Button)btn_lvlup") as CButton;
		this.lbl_lvlup = panel.GetCom("(Label)lbl_lvlup") as CLabel;
		this.go_max_level = panel.GetCom("(GameObject)go_max_level");
	}

	protected override void Init()
	{
		this.GetCom();
		this.SetFix(94);
		// The attribute views are created once here. FirstOpen, ShowGemUpgradeInfo and
		// InitFontSettingKorea all assume they exist.
		this.before = go_before.AddItem<ComponentGemAttributeView>();
		this.after = go_after.AddItem<ComponentGemAttributeView>();

		InitDefaultLabel();

		this.btn_help.SetClickDelegate(HelpBtnClick);
		this.btn_close.SetClickDelegate(Close);
		this.btn_auto_lvlup.SetClickDelegate(AutoLvlUpBtnClick);
		this.btn_lvlup.SetClickDelegate(LvlUpBtnClick);

        // 播放提示特效
        Singleton<EffectManager>.Ins.PlayUiEffect("wenhaotishi_01", btn_help.tf, btn_help.GetWidget(), 0f);
	}

    /// <summary>
    /// Resets all selection and replay state before the list is rebuilt, so nothing from an earlier
    /// session carries over.
    /// </summary>
    protected override void FirstOpen()
	{
        dicGemId_View.Clear();
        gemCheckboxGroup.Clear();
        failIndexList.Clear();
		this.currentSelectGemId = 0;
		this.curLvUpResultIndex = 0;
		this.lvUpTimer = 0;
		curGemId = 0;
		nextGemId = 0;
		curGemExpend = 0;
        
        // Adds UpdateGemInfo to the GemData delegate on each call.
        GemData.Ins.updateGemDelegate += this.UpdateGemInfo;
		before.SetActive(false);
		after.SetActive(false);
		spl_gems.ClearItem();

		foreach (GemVo variable in GemData.Ins.GetGemList())
		{
			ComponentGemView gemView = spl_gems.AddItem<ComponentGemView>();
			// Dictionary.Add throws if GetGemList yields the same id twice.
			dicGemId_View.Add(variable.id, gemView);	
			gemView.cb_gem.SetGroup(this.gemCheckboxGroup);
			gemView.cb_gem.SetStateChange(GemStateChange);
			gemView.gemVo = variable;
            // currentSelectGemId is still 0 here, so only the row refreshes and ShowGemUpgradeInfo
            // returns at once.
            UpdateGemInfo(gemView.gemVo.id);
		}
        spl_gems.Reposition(true);
    }

	public override void Open()
	{
        base.Open();
		// Checks only the first row the dictionary yields and then stops; with no gems, nothing is
		// checked.
		foreach (System.Collections.Generic.KeyValuePair<int, ComponentGemView> pair in dicGemId_View)
		{
			pair.Value.cb_gem.IsChecked = true;
			break;
		}
	}

	/// <summary>
	/// Plays one replay step each time lvUpTimer runs out. For example, with failcount 3 the fail
	/// list might hold {2, 5, 9}, so steps 2, 5 and 9 play the failure effect and the other seven
	/// play success. After step 10 the index returns to 0 and the mask closes, about 2 s in, which
	/// is under the 3 s mask and timer.
	/// </summary>
	public override void Update (float deltaTime)
	{
		if (curLvUpResultIndex != 0)
		{
			lvUpTimer -= deltaTime;
			if (lvUpTimer < 0)
			{
				if (dicGemId_View.ContainsKey(curGemId))
				{
					ComponentGemView gemView = dicGemId_View[curGemId];
					// The row labels act as running counters during the replay. Each step parses
					// the shown count and subtracts the per-step cost, and GemData itself changes
					// only when the 3 s timer fires.
					gemView.lbl_gem_num.Text = (GameUtil.IntParse(gemView.lbl_gem_num.Text) - curGemExpend).ToString();
				}
				if (failIndexList.Contains(curLvUpResultIndex))
				{
					GemLvUpUiAndSoundEffect(false);
				}
				else
				{
					GemLvUpUiAndSoundEffect(true);
					if (dicGemId_View.ContainsKey(nextGemId))
					{
						ComponentGemView gemView = dicGemId_View[nextGemId];
						// A successful step adds one gem to the next-level row, but only if that
						// gem already has a row in the list.
						gemView.lbl_gem_num.Text = (GameUtil.IntParse(gemView.lbl_gem_num.Text) + 1).ToString();
					}
				}
				lvUpTimer = LEVEL_UP_INTERVAL;
				curLvUpResultIndex++;
				// A replay always runs exactly ten steps, whatever failcount was.
				if (curLvUpResultIndex > 10)
				{
					curLvUpResultIndex = 0;
					// 遮罩消除
					MediatorManager.Ins.GetBaseMediator<MaskMediator>().Close(null);								
				}
			}
		}
    }

    public override void InitFontSettingKorea()
    {
		// The null checks cover a call made before Init has created the views.
		if (before != null)
		{
			before.lbl_gem_contest.FontSize = 14;
		}
		if (after != null)
		{
			after.lbl_gem_contest.FontSize = 14;
		}
    }

    #endregion

    #region 逻辑方法
    
	private void HelpBtnClick(CButton source)
	{
	    MediatorManager.Ins.OpenPopUpMediatorOne(Singleton<HelpManager>.Ins.gem, null, string.Empty, Language.GetTextByLanguageId(501), 22);
	}

	/// <summary>
	/// Only the checked event is handled. The row is found by comparing checkbox references, and
	/// its dictionary key becomes the selection.
	/// </summary>
	private void GemStateChange(CCheckbox checkbox, bool state)
	{
		if (state)
		{
			foreach (System.Collections.Generic.KeyValuePair<int, ComponentGemView> pair in dicGemId_View)
			{
				if (checkbox == pair.Value.cb_gem)
				{
					currentSelectGemId = pair.Key;
					ShowGemUpgradeInfo();
					sp_select_gem.SetSpriteName(pair.Value.gemVo.configVo.gemicon);
					spl_gems.uip.Refresh();
					break;
				}
			}

		}
	}

	private void LvlUpBtnClick(CButton source)
	{
        GemData.Ins.SendUpgradeGem(currentSelectGemId, GemUpLevelType.One);
	}

	private void AutoLvlUpBtnClick(CButton source)
	{
        // Same request as LvlUpBtnClick, but with the Ten type.
        GemData.Ins.SendUpgradeGem(currentSelectGemId, GemUpLevelType.Ten);
    }

    void InitDefaultLabel()
    {
        // These two objects carry a UILabel directly instead of a bound CLabel.
        go_success_rate.Go.GetComponent<UILabel>().text = Language.GetTextByLanguageId(1528);
        go_max_level.Go.GetComponent<UILabel>().text = Language.GetTextByLanguageId(1529);        
        lbl_auto_lvlup.Text = Language.GetTextByLanguageId(1607);
    }

    /// <summary>
    /// Ignores ids that have no row, such as a gem not present when the list was built.
    /// </summary>
    void UpdateGemInfo(int gemId)
    {
        if (dicGemId_View.ContainsKey(gemId))
        {
			ComponentGemView gemView = dicGemId_View[gemId];
            gemView.UpdateInfo();
            ShowGemUpgradeInfo();
        }
    }

    /// <summary>
    /// Refreshes the right-hand panel for currentSelectGemId. The cost text uses its own text for
    /// an expend of 1; otherwise the number is passed through NumChangeToChinese, so an expend of 3
    /// becomes that conversion of "3" followed by a suffix text.
    /// </summary>
    void ShowGemUpgradeInfo()
    {
        if (currentSelectGemId == 0)
        {
            return;
        }
        GemConfigVo selectGemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(currentSelectGemId);
        if (selectGemConfigVo != null)
        {
            before.ShowGemInfo(selectGemConfigVo.id, false);
            after.ShowGemInfo(selectGemConfigVo.nextid, true);
	        switch (selectGemConfigVo.expend)
	        {
	            case 1:
				    lbl_lvlup.Text = Language.GetTextByLanguageId(502);
		            break;
	            default:
				    lbl_lvlup.Text = Language.NumChangeToChinese(selectGemConfigVo.expend.ToString()) + Language.GetTextByLanguageId(503);
		            break;
	        }
            // A nextid of 0 marks the top level: both buttons and the upgrade group are hidden,
            // and the max-level marker is shown.
            if (selectGemConfigVo.nextid == 0)
            {
				// 无法继续升级
				btn_auto_lvlup.SetActive(false);
				btn_lvlup.SetActive(false);
				go_can_lvlup.SetActive(false);
 				go_max_level.SetActive(true);
				go_success_rate.SetActive(false);
            }            
            else
            {
				// 是否显示自动升级按钮
	            bool isShow = selectGemConfigVo.expend > 1;
				// The auto button is visible only while expend is 1 or less, because isShow is
				// negated here.
				btn_auto_lvlup.SetActive(!isShow);
				btn_lvlup.SetActive(true);
				go_can_lvlup.SetActive(true);
				go_max_level.SetActive(false);

				// 显示升级材料和概率
                GemVo gemVo = GemData.Ins.GetGem(currentSelectGemId);
			        
				if (gemVo != null &&
					gemVo.messageVo != null)
				{
					// The rate is shown only when strictly between 0 and 100, so 100 % and 0 %
					// both hide it.
					if (0 < gemVo.messageVo.probability &&
						gemVo.messageVo.probability < 100)
					{
						go_success_rate.SetActive(true);
						lbl_success_rate.Text = gemVo.messageVo.probability + "%";
					}
					else
					{
						go_success_rate.SetActive(false);
					}

					if (gemVo.messageVo.gemcount >= selectGemConfigVo.expend)
					{
						btn_lvlup.SetEnable(true);
					}
					else
					{
						btn_lvlup.SetEnable(false);
					}

					// The auto button needs ten times the cost. For example, an expend of 1 with a
					// gemcount of 9 enables single upgrade but not auto.
					if (gemVo.messageVo.gemcount >= selectGemConfigVo.expend * 10)
					{
						btn_auto_lvlup.SetEnable(true);
					}
					else
					{
						btn_auto_lvlup.SetEnable(false);
					}
				}
				else
				{					
				    go_success_rate.SetActive(false);
					btn_auto_lvlup.SetEnable(false);
					btn_lvlup.SetEnable(false);
				}
            }
        }
        else
        {
            // A missing config only logs an error. The panel keeps whatever the previous selection
            // showed.
            LogUtil.LogError_sys("宝石界面 ShowGemUpgradeInfo GemConfigVo 未找到：gemId = " + currentSelectGemId, false);
        }

        // Runs on every path past the early return, so the grid re-lays out after buttons are
        // shown or hidden.
        grid_btn.Reposition();
    }

    #endregion

    #region 提供给外部的方法

	/// <summary>
	/// Operation 0 updates both gems at once and plays one effect, chosen by whether failcount is
	/// 0. Operation 1 starts the ten-step replay in Update. Any other value is ignored.
	/// </summary>
	public void GemLvUpResult(UpgradeGemMessageVo receiveMessageVo)
	{
		// 默认 0手动升级，1是自动升级
		if (receiveMessageVo.operation == 0)
		{
			GemData.Ins.UpdateGem(receiveMessageVo.gem);
			GemData.Ins.UpdateGem(receiveMessageVo.nextlevelGem);
			
			if (receiveMessageVo.failcount == 0)
			{
				GemLvUpUiAndSoundEffect(true);
			}
			else
			{
				GemLvUpUiAndSoundEffect(false);
			}
		}
		else if (receiveMessageVo.operation == 1)
		{
			// The buttons stay disabled until a later ShowGemUpgradeInfo re-enables them.
			btn_auto_lvlup.SetEnable(false);
			btn_lvlup.SetEnable(false);
			curLvUpResultIndex = 1;
			curGemId = receiveMessageVo.gem.gemid;
			GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(curGemId);
			// If the config is missing, curGemExpend and nextGemId keep the values from the
			// previous replay.
			if (gemConfigVo != null)
			{
				curGemExpend = gemConfigVo.expend;
				nextGemId = gemConfigVo.nextid;
			}
			// Picks failcount distinct step numbers between 1 and 10, which Update checks step by
			// step.
			failIndexList = RandomUtil.getNoRepeatIntList(receiveMessageVo.failcount, 1, 10);
            // 界面遮罩，禁止操作
            MediatorManager.Ins.GetBaseMediator<MaskMediator>().CanNotControl(3f);

			// The data update is delayed to the end of the 3 s window, so the replayed counters
			// are not overwritten mid-replay.
			TimerMgr.Ins.AddTimer(delegate (object[] arg)
			{
				GemData.Ins.UpdateGem(receiveMessageVo.gem);
				GemData.Ins.UpdateGem(receiveMessageVo.nextlevelGem);
			}, 3f, TimerMgr.eTaskType.OneTime, 0f, 0f, new object[0]);
		}		
	}

	/// <summary>
	/// Both outcomes play a sound and then an effect anchored on the selected-gem sprite; success
	/// lasts 1.5 s and failure lasts 1.2 s.
	/// </summary>
	private void GemLvUpUiAndSoundEffect(bool isSuccess)
	{
		if (isSuccess)
		{
			SoundManager.Ins.sePlayer.PlaySE("ui_baoshishengji");
			Singleton<EffectManager>.Ins.PlayUiEffect("baoshi_shenjichenggong", sp_select_gem.tf, sp_select_gem.GetWidget(), 1.5f, true);
		}
		else
		{
			SoundManager.Ins.sePlayer.PlaySE("ui_baoshiposui");
			Singleton<EffectManager>.Ins.PlayUiEffect("baoshi_shenjishibai", sp_select_gem.tf, sp_select_gem.GetWidget(), 1.2f, true);
		}
	}

    #endregion
}
