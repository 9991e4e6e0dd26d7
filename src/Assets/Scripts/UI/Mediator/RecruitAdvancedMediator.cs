/*
 * Shows a scrollable list of high-rarity generals the player can recruit into a chosen slot, and
 * sends the purchase. Show(viewIndex) remembers the slot, builds the type list with
 * GetAdvancedRecruitList and adds one ComponentGeneralView per type, or shows the empty label when
 * there are none. A card click maps the button back to its view and runs the mediator manager's
 * ITEM_GOLD cost check. On acceptance it sends the senior recruit for that type and slot, then
 * closes. Close unloads each card's portrait texture.
 */
using System.Collections.Generic;

public class RecruitAdvancedMediator : BaseMediator
{
	private CButton btn_close;

	private CScrollPanel spl_general;
	private CLabel lbl_empty;
	private CLabel title;

	/// <summary>
	/// Slot index sent with the senior recruit; set by Show and reset to 0 by FirstOpen.
	/// </summary>
	int curViewIndex;//当前选中求贤卡位

    List<ComponentGeneralView> generalViewList = new List<ComponentGeneralView>();

	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/general/recruit/panel_recruit_advanced");
	}

	protected override void GetCom()
	{
		btn_close = panel.GetCom("(Button)btn_close") as CButton;
		spl_general = panel.GetCom("(ScrollPanel)spl_general") as CScrollPanel;
		lbl_empty = panel.GetCom("(Label)lbl_empty") as CLabel;
		title = panel.GetCom("(Label)title") as CLabel;       
	}

	protected override void Init()
	{
		GetCom();
		SetFix(83);
		btn_close.SetClickDelegate(Close);

		title.Text = Language.GetTextByLanguageId(618);
		lbl_empty.Text = Language.GetTextByLanguageId(1605);
	}

	protected override void FirstOpen()
	{
        generalViewList.Clear();
		curViewIndex = 0;
	}

	/// <summary>
	/// Finds the clicked card by comparing button references; nothing happens if none matches.
	/// </summary>
	void GeneralBtnClick(CButton source)
	{
		foreach(var generalView in generalViewList)
        {
			if(source == generalView.btn_general)
            {
				// Integer division by 100 turns a leader id into its general type, e.g. 1205 gives
				// 12. This is the inverse of the generalType * 100 lookup in Show.
				int generalType = generalView.leaderConfigVo.id / 100;//武将类型

				//材料不足提示
				MediatorManager.Ins.CheckConsumeItemIsEnough(()=> { 
					// Runs only if the cost check accepts, and reads curViewIndex as it is when
					// the callback runs.
					RecruitData.Ins.SendGeneralSeniorRecruit(generalType, curViewIndex);
					Close();
				},
				Const.ITEM_GOLD,
				Singleton<CurConfigManager>.Ins.RecruitAdvancedCost,
				Language.GetTextByLanguageId(617, Singleton<CurConfigManager>.Ins.RecruitAdvancedCost, generalView.leaderConfigVo.name),
				Language.GetTextByLanguageId(618));
            }
        }
	}

	public void Show(int viewIndex)
    {
		Open();

		// Assigned after Open, so a reset in FirstOpen during opening does not replace the chosen
		// slot.
		curViewIndex = viewIndex;
		// Old cards are dropped each time, so views from a previous Show are not kept in
		// generalViewList.
		spl_general.ClearItem();
		generalViewList.Clear();

		List<int> generalTypeList = GetAdvancedRecruitList();
        if (generalTypeList.Count > 0)
        {
			lbl_empty.SetActive(false);
			foreach(var generalType in generalTypeList)
            {
				// Types map back to config rows at type * 100, and types without such a row are
				// skipped without a card.
				var leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalType * 100);
				if(leaderConfigVo != null)
                {
					var componentGeneralView = spl_general.AddItem<ComponentGeneralView>();
					componentGeneralView.btn_general.SetClickDelegate(GeneralBtnClick);
					componentGeneralView.leaderConfigVo = leaderConfigVo;
					componentGeneralView.UpdateByLeaderConfig();
					generalViewList.Add(componentGeneralView);
				}
            }
		}
        else
        {
			lbl_empty.SetActive(true);
		}

		spl_general.Reposition(true);
	}
	
	public override void Close(CButton source = null)
    {
        base.Close(source);
        // Unloads portrait textures for every card built by the last Show. The list itself is
        // cleared only by the next Show or FirstOpen.
        for (int i = 0; i < generalViewList.Count; i++)
        {
            generalViewList[i].textureHandle.UnLoadTexture();
        }
    }

	//获得可招募高级将领列表
	List<int> GetAdvancedRecruitList()
    {
		// Starts from the types currently being recruited and adds each owned general's type,
		// giving the types to exclude.
		List<int> generalTypeList = Singleton<RecruitManager>.Ins.GetRecruitingGeneralTypeList();
		foreach(var generalVo in GeneralData.Ins.GetGeneralList())
        {
			if (!generalTypeList.Contains(generalVo.type))
            {
				generalTypeList.Add(generalVo.type);
            }
        }

		List<int> resultGeneralTypeList = new List<int>();

		// With no current role the result stays empty, and Show then displays the empty label.
		if(RoleData.Ins.GetCurRole() != null)
        {
			foreach (var leaderId in Singleton<CurConfigManager>.Ins.AdvanceRecruitLeaderIdList)
			{
				var leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(leaderId);
				if (leaderConfigVo != null)
				{
					int generalType = leaderConfigVo.id / 100;//武将类型
					// A configured leader qualifies when its rarity is cheng and the role level
					// reaches OrangeGeneralOpenLevel, or its rarity is hong and the level reaches
					// RedGeneralOpenLevel. Its type must also be neither excluded nor already
					// added, and other rarities are ignored.
					if (leaderConfigVo.eGeneralRare == ERare.cheng && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.OrangeGeneralOpenLevel && !generalTypeList.Contains(generalType) && !resultGeneralTypeList.Contains(generalType))
					{
						resultGeneralTypeList.Add(generalType);
					}
					else if (leaderConfigVo.eGeneralRare == ERare.hong && RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.RedGeneralOpenLevel && !generalTypeList.Contains(generalType) && !resultGeneralTypeList.Contains(generalType))
					{
						resultGeneralTypeList.Add(generalType);
					}
				}
				else
				{
					LogUtil.LogError_sys("1812.高级招募武将ID组 配置错误！leaderId = " + leaderId);
				}
			}
		}
        // Sorted with ESortType.intDesc, which sets the card order in Show.
        SortUtil.Sort(resultGeneralTypeList, ESortType.intDesc);
        return resultGeneralTypeList;
	}
}
