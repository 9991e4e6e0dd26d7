/*
 * Panel showing the city selected on the world map. Open passes WorldData's current
 * CityInfoMessageVo to RefreshUI, which fills labels, the camp icon, the HP bar and the
 * battlefield items from that message, the town config, the map view's city state and a
 * ';'-separated tips text, and stores the message. The enter and info buttons read that stored
 * message: enter asks for confirmation when military exploits are full and then either opens the
 * current battle or sends an enter-scene request, and info shows one field of the tips text.
 */
using System;
using UnityEngine;

public class WorldTownInfoMediator : BaseMediator
{
	/// <summary>
	/// Numbered from 1: BlueFlag is 1, OrangeFlag 2, GreenFlag 3.
	/// </summary>
	public enum CampType
	{
		BlueFlag = 1,
		OrangeFlag,
		GreenFlag
	}

	private CLabel lbl_city_name_title;
	private CButton btn_close;
	private CButton btn_enter;
	private CSprite sp_city_icon;
	private CLabel lbl_name_txt;
	private CLabel lbl_people_num;
	private CLabel lbl_enter_txt;
	private CSprite sp_direct;
	private CSprite sp_double_mil;
    private CSprite sp_country_war;
	private CLabel lbl_arena_title;
	private CGrid gd_arena_items;
	private CProgressBar pb_hp;
	private CButton btn_info;
    private CLabel lbl_noEnter_tip;

	/// <summary>
	/// Set by RefreshUI and read by both click handlers; ClickBtnInfo dereferences it, so RefreshUI
	/// must first have run with non-null info.
	/// </summary>
	private CityInfoMessageVo curMessageVo;

	public override void LoadWin()
	{
		this.LoadWinPrefab("panel/slg/world/panel_world_town_info");
	}

	/// <summary>
	/// Each lookup key is "(Type)name" in the loaded prefab; Init calls this before binding any
	/// button.
	/// </summary>
	protected override void GetCom()
	{
		lbl_city_name_title = this.panel.GetCom("(Label)lbl_city_name_title") as CLabel;
		btn_close = this.panel.GetCom("(Button)btn_close") as CButton;
		btn_enter = this.panel.GetCom("(Button)btn_enter") as CButton;
		sp_city_icon = this.panel.GetCom("(Sprite)sp_city_icon") as CSprite;
		lbl_name_txt = this.panel.GetCom("(Label)lbl_name_txt") as CLabel;
		lbl_people_num = this.panel.GetCom("(Label)lbl_people_num") as CLabel;
		lbl_enter_txt = this.panel.GetCom("(Label)lbl_enter_txt") as CLabel;
		sp_direct = this.panel.GetCom("(Sprite)sp_direct") as CSprite;
		sp_double_mil = this.panel.GetCom("(Sprite)sp_double_mil") as CSprite;
		lbl_arena_title = this.panel.GetCom("(Label)lbl_arena_title") as CLabel;
		gd_arena_items = this.panel.GetCom("(Grid)gd_arena_items") as CGrid;
		pb_hp = this.panel.GetCom("(ProgressBar)pb_hp") as CProgressBar;
		btn_info = this.panel.GetCom("(Button)btn_info") as CButton;
        sp_country_war = this.panel.GetCom("(Sprite)sp_country_war") as CSprite;
        lbl_noEnter_tip = this.panel.GetCom("(Label)lbl_noEnter_tip") as CLabel;
    }

	protected override void Init()
	{
		this.GetCom();
		this.SetFix(22);
		this.SetMaskActive(true);//设置遮罩层是否显示
		btn_close.SetClickDelegate(Close);
		btn_enter.SetClickDelegate(ClickBtnEnter);
		btn_info.SetClickDelegate(ClickBtnInfo);
	}

    /// <summary>
    /// Fixed font sizes that replace the prefab's sizes for the Korean font setting.
    /// </summary>
    public override void InitFontSettingKorea()
    {
		lbl_city_name_title.FontSize = 30;
		lbl_enter_txt.FontSize = 28;
        lbl_noEnter_tip.FontSize = 16;
        lbl_name_txt.FontSize = 20;
        lbl_people_num.FontSize = 20;
		lbl_arena_title.FontSize = 20;
	}

    public override void Open()
	{
		base.Open();
		// The data is reloaded on every open, so WorldData.Ins.curCityInfoMessageVo must be set
		// beforehand.
		RefreshUI(WorldData.Ins.curCityInfoMessageVo);
	}

	private void ClickBtnEnter(CButton resouce)
	{

		// The click does nothing if no city has been shown or the town has no config.
		if(curMessageVo != null)
		{
			TownConfigVo townVo = ConfigManager.Ins.Get<TownConfigVo>(curMessageVo.cityid);
			if(townVo != null)
			{
				if(!MilitaryExploitsData.Ins.IsMilitaryFull())
				{
					EnterBattleField(townVo);
				}else
				{
					// When exploits are full, tip 113 becomes a confirm popup whose confirm enters
					// anyway; if tip 113 is missing the click does nothing.
					TipsConfigVo msg = ConfigManager.Ins.Get<TipsConfigVo>(113);
					if(msg != null)
					{
						MediatorManager.Ins.OpenPopUpMediatorTwo(msg.text,()=>{EnterBattleField(townVo);},Language.GetTextByLanguageId(270));
					}
				}
			}
		}
	}

	/// <summary>
	/// Chooses among three outcomes: open the battle already joined, request entry while in another
	/// scene, or request entry from no scene.
	/// </summary>
	private void EnterBattleField(TownConfigVo townVo)
	{
		AssistantMgr.Ins.CheckAssistantStep(AssistantStepTypes.CityInfoEntry,1.5f);
		// Already in this town's battle scene, so the battle UI opens without any request.
		if(townVo.id == BattleMgr.Ins.battleSceneId)
		{
			MediatorManager.Ins.OpenBattle();
		}else if(BattleMgr.Ins.battleSceneId != 0 && townVo.id != BattleMgr.Ins.battleSceneId)
		{
            // Mode 2 is sent when already in another scene.
            BattleData.Ins.SendPlayerEnterScene(townVo.id, 2);
		}else
		{
            // No current scene: mode 2 while the general is supplying, otherwise 1.
            if (GeneralData.Ins.IsGeneralSupplying())
            {
                //先取消补兵状态 再进入
                BattleData.Ins.SendPlayerEnterScene(townVo.id, 2);
            }
            else
            {
                BattleData.Ins.SendPlayerEnterScene(townVo.id, 1);
            }
		}
	}

	private void ClickBtnInfo(CButton resouce)
	{
		TownVo townVo = WorldData.Ins.GetTownVo(curMessageVo.cityid);
		if(townVo != null && townVo != null && townVo.configVo != null)
		{
			// Tips ids for battlefields are battleFieldId + 200, so battleFieldId 5 reads tip 205;
			// the text needs at least four ';' fields, and the fourth is shown with line breaks
			// added.
			TipsConfigVo tip = ConfigManager.Ins.Get<TipsConfigVo>(townVo.configVo.battleFieldId + 200);
			if(tip != null && tip.text.Split(';').Length >= 4)
			{
				string cost = tip.text.Split(';')[3];
				MediatorManager.Ins.OpenPopUpMediatorOne(Language.AddLineBreak(cost),null,Language.GetTextByLanguageId(1),Language.GetTextByLanguageId(265),22);
			}
		}
	}

	public void RefreshUI(CityInfoMessageVo info)
	{
		// A null info leaves the panel unchanged.
		if(info != null)
		{
			sp_direct.SetActive(info.isShowArrow);
			curMessageVo = info;
			// Title is town name, "·", then the name of the town's state.
			lbl_city_name_title.Text = ConfigManager.Ins.Get<TownConfigVo>(info.cityid).name + "·" + WorldData.Ins.GetStateNameByID(ConfigManager.Ins.Get<TownConfigVo>(info.cityid).state);
			lbl_people_num.Text = Language.GetTextByLanguageId(227) +"："+ info.pepole.ToString();
			lbl_enter_txt.Text = Language.GetTextByLanguageId(228);
			// No castellan shows text 229; otherwise text 230 followed by the castellan's name.
			if(string.IsNullOrEmpty(info.castellanRolename))
			{
				lbl_name_txt.Text = Language.GetTextByLanguageId(229);
			}else
			{
				lbl_name_txt.Text = Language.GetTextByLanguageId(230)+"："+info.castellanRolename;
			}
			// Enter is enabled only when canEnter; the country-war sprite shows only when entry is
			// blocked and the country war is open.
			if(info.canEnter)
			{
                sp_country_war.SetActive(false);
				btn_enter.SetEnable(true);
			}else
			{
                //停战中选择战火原野时显示
                sp_country_war.SetActive(CountryWarMgr.Ins.IsCountryOpen());
                btn_enter.SetEnable(false);
			}

			TownVo as_vo = WorldData.Ins.GetTownVo(info.cityid);
			if(as_vo != null && as_vo.messageVo != null)
			{
				// The icon sprite is pic_sj_000{towntap}_0{camp} with a position per towntap; for
				// example towntap 2 and camp 3 give pic_sj_0002_03 at (-165, 50). Values outside
				// 1-4 or 1-3 leave the sprite or position from the previous refresh.
				if(as_vo.messageVo.towntap == 1)
				{
					if(as_vo.messageVo.camp == 1)
					{
						sp_city_icon.SetSpriteName("pic_sj_0001_01");
					}else if(as_vo.messageVo.camp == 2)
					{
						sp_city_icon.SetSpriteName("pic_sj_0001_02");
					}else if(as_vo.messageVo.camp == 3)
					{
						sp_city_icon.SetSpriteName("pic_sj_0001_03");
					}
					sp_city_icon.tf.localPosition = new Vector3(-150f,55f,0f);
				}else if(as_vo.messageVo.towntap == 2)
				{
					if(as_vo.messageVo.camp == 1)
					{
						sp_city_icon.SetSpriteName("pic_sj_0002_01");
					}else if(as_vo.messageVo.camp == 2)
					{
						sp_city_icon.SetSpriteName("pic_sj_0002_02");
					}else if(as_vo.messageVo.camp == 3)
					{
						sp_city_icon.SetSpriteName("pic_sj_0002_03");
					}
					sp_city_icon.tf.localPosition = new Vector3(-165f,50f,0f);
				}else if(as_vo.messageVo.towntap == 3)
				{
					if(as_vo.messageVo.camp == 1)
					{
						sp_city_icon.SetSpriteName("pic_sj_0003_01");
					}else if(as_vo.messageVo.camp == 2)
					{
						sp_city_icon.SetSpriteName("pic_sj_0003_02");
					}else if(as_vo.messageVo.camp == 3)
					{
						sp_city_icon.SetSpriteName("pic_sj_0003_03");
					}
					sp_city_icon.tf.localPosition = new Vector3(-170f,25f,0f);
				} else if(as_vo.messageVo.towntap == 4)
				{
					if(as_vo.messageVo.camp == 1)
					{
						sp_city_icon.SetSpriteName("pic_sj_0004_01");
					}else if(as_vo.messageVo.camp == 2)
					{
						sp_city_icon.SetSpriteName("pic_sj_0004_02");
					}else if(as_vo.messageVo.camp == 3)
					{
						sp_city_icon.SetSpriteName("pic_sj_0004_03");
					}
					sp_city_icon.tf.localPosition = new Vector3(-170f,25f,0f);
				}
			}

			//占领城池时才会出现的双倍
			sp_double_mil.SetActive(false);
            lbl_noEnter_tip.SetActive(false);
            // City state comes only from the map view's entry for this town; without one, the
            // state-based texts are skipped.
            if (MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View.ContainsKey(info.cityid))
			{
				RealState real_state = MediatorManager.Ins.GetBaseMediator<WorldMapMediator>().dicTownId_View[info.cityid].curCityState;

				// A rebel city replaces the name and enter texts set above and shows the
				// double-exploits marker.
				if(real_state == RealState.rebelState)
				{
					lbl_name_txt.Text = Language.GetTextByLanguageId(231);
					lbl_enter_txt.Text = Language.GetTextByLanguageId(232);
					sp_double_mil.SetActive(true);
				}else if(real_state == RealState.otherAttackState || real_state == RealState.otherNationAttackState)
				{
                    // The tip text is chosen by attacking camp 1, 2 or 3 (texts 1153-1155); any
                    // other atkCamp shows the label with its previous text.
                    if (as_vo != null && as_vo.configVo != null)
                    {
                        lbl_noEnter_tip.SetActive(true);
						if (as_vo.messageVo.atkCamp == 1)
						{
							lbl_noEnter_tip.Text = Language.GetTextByLanguageId(1153);
						}
                        else if (as_vo.messageVo.atkCamp == 2)
						{
							lbl_noEnter_tip.Text = Language.GetTextByLanguageId(1154);
						}
                        else if (as_vo.messageVo.atkCamp == 3)
						{
							lbl_noEnter_tip.Text = Language.GetTextByLanguageId(1155);
						}
					}
				}else if(real_state == RealState.nationDefineState || real_state == RealState.defineState)
				{
                    // A defended city shows tip 1156 only when entry is blocked.
                    if (!info.canEnter)
					{
                        lbl_noEnter_tip.SetActive(true);
                        lbl_noEnter_tip.Text = Language.GetTextByLanguageId(1156);
					}
				}
			}

			// Fraction of HP left, e.g. hp 300 of maxhp 1200 gives 0.25.
			pb_hp.SetValue((float)info.hp / (float)info.maxhp);
			//tip 200开始是战场描述
			if(as_vo != null && as_vo.configVo != null)
			{
				// The tips text holds title, blue field and orange field as ';' fields 0-2, so it
				// must have at least three fields; a field of "0" means no item for that side.
				TipsConfigVo tip = ConfigManager.Ins.Get<TipsConfigVo>(as_vo.configVo.battleFieldId + 200);
				if(tip != null)
				{
					string s_title = tip.text.Split(';')[0];
					lbl_arena_title.Text = s_title;
					// Cleared so that items from a previously shown city don't pile up.
					gd_arena_items.ClearItem();

					//0：战线战场无恒定血量描述；0~1：战线战场包含双方血量描述
					string s_blue_show = tip.text.Split(';')[1];
					int count = 0;
					if(s_blue_show != "0")
					{
						ComponentCityInfoArenaItem item = gd_arena_items.AddItem<ComponentCityInfoArenaItem>();
						item.UpdateUI(true,s_blue_show);
						
						btn_info.SetActive(true);
						count++;
					}

					string s_orange_show = tip.text.Split(';')[2];
					if(s_orange_show != "0")
					{
						// This second item gets both the blue text (flag true) and the orange text
						// (flag false).
						ComponentCityInfoArenaItem item = gd_arena_items.AddItem<ComponentCityInfoArenaItem>();
						item.UpdateUI(true,s_blue_show);
						item.UpdateUI(false,s_orange_show);
						btn_info.SetActive(true);
						btn_info.tf.localPosition = new Vector3(235f,0f,0f);
						count++;
					}

					// Lays out the items just added before the button position is set.
					gd_arena_items.Reposition();

					// The final button position follows the item count: 0 hides it, 1 puts it at x
					// 240, 2 at x 253, replacing any position set in the branches above.
					if(count == 0)
					{
						btn_info.SetActive(false);
					}else if(count == 1)
					{
						btn_info.SetActive(true);
						btn_info.tf.localPosition = new Vector3(240f,0f,0f);
					}else if(count == 2)
					{
						btn_info.SetActive(true);
						btn_info.tf.localPosition = new Vector3(253f,0f,0f);
					}else
					{
						btn_info.SetActive(false);
					}
				}
			}
		}
	}
}
