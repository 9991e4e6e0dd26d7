/// <summary>
/// A list row describing one piece of equipment. Init binds the widgets, fills starArr with the
/// five star sprites in order and writes the fixed atk/def/hp captions. The caller sets equipVo and
/// then calls UpdateInfo. UpdateInfo writes the icon and the name, with the strengthen level
/// appended, in the rarity colour, and a border sprite named from the rarity value. It shows only
/// the stats above zero, then the star count from the level config, or 1 when there is none. It
/// also shows the name of the general wearing the item, if any. A null equipVo makes UpdateInfo do
/// nothing, leaving the previous content in place.
/// </summary>
public class ComponentGeneralEquipInView : BaseComponentView
{
	#region UI 变量

	public CCheckbox cb_equip;
	public CSprite sp_equip_border;
	public CSprite sp_equip_icon;
	public CLabel lbl_equip_name;
	public CGrid grid_equip_attribute;
	public CGameObject go_equip_atk;
	public CLabel lbl_equip_atk;
	public CGameObject go_equip_def;
	public CLabel lbl_equip_def;
	public CGameObject go_equip_hp;
	public CLabel lbl_equip_hp;
	public CGrid grid_equip_star;
	public CSprite sp_equip_star_01;
	public CSprite sp_equip_star_02;
	public CSprite sp_equip_star_03;
	public CSprite sp_equip_star_04;
	public CSprite sp_equip_star_05;
	public CGameObject go_equip_general;
	public CLabel lbl_equip_general_name;
	private CLabel lbl_d_atk;
	private CLabel lbl_d_def;
	private CLabel lbl_d_hp;
	#endregion

	#region 内部成员

	public EquipVo equipVo;
	/// <summary>
	/// The order matters: index 0 to 4 holds stars 1 to 5 as passed to EquipData.SetStar.
	/// </summary>
	private CSprite[] starArr = new CSprite[5];
	#endregion

	#region 系统函数

	protected override void GetCom()
	{
		this.cb_equip = panel.GetCom("(Checkbox)cb_equip") as CCheckbox;
		this.sp_equip_border = panel.GetCom("(Sprite)sp_equip_border") as CSprite;
		this.sp_equip_icon = panel.GetCom("(Sprite)sp_equip_icon") as CSprite;
		this.lbl_equip_name = panel.GetCom("(Label)lbl_equip_name") as CLabel;
		this.grid_equip_attribute = panel.GetCom("(Grid)grid_equip_attribute") as CGrid;
		this.go_equip_atk = panel.GetCom("(GameObject)go_equip_atk");
		this.lbl_equip_atk = panel.GetCom("(Label)lbl_equip_atk") as CLabel;
		this.go_equip_def = panel.GetCom("(GameObject)go_equip_def");
		this.lbl_equip_def = panel.GetCom("(Label)lbl_equip_def") as CLabel;
		this.go_equip_hp = panel.GetCom("(GameObject)go_equip_hp");
		this.lbl_equip_hp = panel.GetCom("(Label)lbl_equip_hp") as CLabel;
		this.grid_equip_star = panel.GetCom("(Grid)grid_equip_star") as CGrid;
		this.sp_equip_star_01 = panel.GetCom("(Sprite)sp_equip_star_01") as CSprite;
		this.sp_equip_star_02 = panel.GetCom("(Sprite)sp_equip_star_02") as CSprite;
		this.sp_equip_star_03 = panel.GetCom("(Sprite)sp_equip_star_03") as CSprite;
		this.sp_equip_star_04 = panel.GetCom("(Sprite)sp_equip_star_04") as CSprite;
		this.sp_equip_star_05 = panel.GetCom("(Sprite)sp_equip_star_05") as CSprite;
		this.go_equip_general = panel.GetCom("(GameObject)go_equip_general");
		this.lbl_equip_general_name = panel.GetCom("(Label)lbl_equip_general_name") as CLabel;

		this.lbl_d_atk = this.panel.GetCom("(Label)lbl_d_atk") as CLabel;
		this.lbl_d_def = this.panel.GetCom("(Label)lbl_d_def") as CLabel;
		this.lbl_d_hp = this.panel.GetCom("(Label)lbl_d_hp") as CLabel;
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);

		starArr[0] = sp_equip_star_01;
		starArr[1] = sp_equip_star_02;
		starArr[2] = sp_equip_star_03;
		starArr[3] = sp_equip_star_04;
		starArr[4] = sp_equip_star_05;
		InitDefault();
	}

	private void InitDefault()
	{
		this.lbl_d_atk.Text = Language.GetTextByLanguageId(671);
		this.lbl_d_def.Text = Language.GetTextByLanguageId(672);
		this.lbl_d_hp.Text = Language.GetTextByLanguageId(673);
	}

	#endregion

	#region 逻辑方法

	public void UpdateInfo()
	{
		if (equipVo != null)
		{
			sp_equip_icon.SetSpriteName(equipVo.configVo.icon);

			// A level of 0 shows the bare name. A level of 3 gives "<name> +3".
			if (equipVo.messageVo.strengthenLevel == 0)
			{
				lbl_equip_name.Text = "" + equipVo.configVo.name;
			}
			else
			{
				lbl_equip_name.Text = "" + equipVo.configVo.name + " +" + equipVo.messageVo.strengthenLevel;
			}

			lbl_equip_name.SetColor(Const.GetRareColor(equipVo.configVo.eEquipRare));
            EquipLevelConfigVo equipLevelConfigVo = ConfigManager.Ins.Get<EquipLevelConfigVo>(equipVo.messageVo.level);

			// The rarity enum's integer is appended to a fixed prefix, so a rarity value of 2
			// selects "border_ty_0001_02".
			sp_equip_border.SetSpriteName("border_ty_0001_0" + (int)equipVo.configVo.eEquipRare);
			// Each stat row is hidden unless its value is above 0. The attribute grid is
			// repositioned afterwards so the visible rows close up.
			if (equipVo.messageVo.atk > 0)
			{
				go_equip_atk.SetActive(true);
				lbl_equip_atk.Text = equipVo.messageVo.atk.ToString();
			}
			else
			{
				go_equip_atk.SetActive(false);
			}
			if (equipVo.messageVo.def > 0)
			{
				go_equip_def.SetActive(true);
				lbl_equip_def.Text = equipVo.messageVo.def.ToString();
			}
			else
			{
				go_equip_def.SetActive(false);
			}
			if (equipVo.messageVo.hp > 0)
			{
				go_equip_hp.SetActive(true);
				lbl_equip_hp.Text = equipVo.messageVo.hp.ToString();
			}
			else
			{
				go_equip_hp.SetActive(false);
			}
			grid_equip_attribute.Reposition();

			// An item without a level config shows one star.
			int starLevel = equipVo.levelConfigVo == null ? 1 : equipVo.levelConfigVo.star_level;
			EquipData.Ins.SetStar(starArr, grid_equip_star, starLevel);

			GeneralVo generalVo = null;
			// A generalsType of 0 skips the lookup. An id with no matching general also leaves
			// generalVo null, so both cases hide the wearer row.
			if (equipVo.messageVo.generalsType != 0)
			{
				generalVo = GeneralData.Ins.GetGeneral(equipVo.messageVo.generalsType);
			}
			if (generalVo != null)
			{
				go_equip_general.SetActive(true);
				lbl_equip_general_name.Text = generalVo.configVo.name;
				lbl_equip_general_name.SetColor(Const.GetRareColor(generalVo.configVo.eGeneralRare));				
			}
			else
			{
				go_equip_general.SetActive(false);
			}
		}
	}
	#endregion
}
