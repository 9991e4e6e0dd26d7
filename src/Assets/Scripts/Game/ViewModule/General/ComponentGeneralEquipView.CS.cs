/// <summary>
/// One equipment slot on a general's screen, for the slot type in eEquipType. The caller sets
/// curGeneralVo, eEquipType and optionally curEquipVo, then calls UpdateEquipInfo. UpdateEquipInfo
/// needs curGeneralVo in both branches. With an item present, it shows the item's icon, "+N"
/// strengthen text, a border named from the level config's rarity, and stars from the level config,
/// or 1 star when there is none. An empty slot shows a placeholder icon for the slot type and the
/// lowest border, hides the stars, and shows the add marker when at least one piece of equipment
/// fits. Equipment fits when it matches the slot type, is not worn (generalsType 0) and lists the
/// general's army type. In both cases, EquipData.HasPowerfulEquip decides the red point, and it is
/// passed curEquipVo even when that is null.
/// </summary>
public class ComponentGeneralEquipView : BaseComponentView
{

	#region UI 变量

	public CButton btn_equip;
	public CSprite sp_equip_icon;
	public CSprite sp_equip_add;
	public CLabel lbl_equip_reinforce;
	public CGrid grid_equip_star;
	public CSprite sp_equip_star_01;
	public CSprite sp_equip_star_02;
	public CSprite sp_equip_star_03;
	public CSprite sp_equip_star_04;
	public CSprite sp_equip_star_05;
	public CSprite sp_redpoint_btn_equip;
	#endregion

	#region 内部成员
	public EquipVo curEquipVo;
	public GeneralVo curGeneralVo;
	public EEquipType eEquipType;
	// 显示装备上限的5角星
	private CSprite[] starArr = new CSprite[5];

	#endregion

	#region 系统函数

	protected override void GetCom()
	{
		this.btn_equip = panel.GetCom("(Button)btn_equip") as CButton;
		this.sp_equip_icon = panel.GetCom("(Sprite)sp_equip_icon") as CSprite;
		this.sp_equip_add = panel.GetCom("(Sprite)sp_equip_add") as CSprite;
		this.lbl_equip_reinforce = panel.GetCom("(Label)lbl_equip_reinforce") as CLabel;
		this.grid_equip_star = panel.GetCom("(Grid)grid_equip_star") as CGrid;
		this.sp_equip_star_01 = panel.GetCom("(Sprite)sp_equip_star_01") as CSprite;
		this.sp_equip_star_02 = panel.GetCom("(Sprite)sp_equip_star_02") as CSprite;
		this.sp_equip_star_03 = panel.GetCom("(Sprite)sp_equip_star_03") as CSprite;
		this.sp_equip_star_04 = panel.GetCom("(Sprite)sp_equip_star_04") as CSprite;
		this.sp_equip_star_05 = panel.GetCom("(Sprite)sp_equip_star_05") as CSprite;
		this.sp_redpoint_btn_equip = panel.GetCom("(Sprite)sp_redpoint_btn_equip") as CSprite;
	}

	public override void Init(CPanel panel)
	{
		base.Init(panel);

		starArr[0] = sp_equip_star_01;
		starArr[1] = sp_equip_star_02;
		starArr[2] = sp_equip_star_03;
		starArr[3] = sp_equip_star_04;
		starArr[4] = sp_equip_star_05;
	}

	#endregion

	#region 逻辑方法

	public void UpdateEquipInfo()
	{
		if (curEquipVo != null)
		{
			sp_equip_add.SetActive(false);
			sp_equip_icon.SetSpriteName(curEquipVo.configVo.icon);
			if (curEquipVo.messageVo.strengthenLevel > 0)
			{
				lbl_equip_reinforce.Text = "+" + curEquipVo.messageVo.strengthenLevel;
			}
			else
			{
				lbl_equip_reinforce.Text = string.Empty;
			}
			EquipLevelConfigVo equipLevelConfigVo = ConfigManager.Ins.Get<EquipLevelConfigVo>(curEquipVo.messageVo.level);
			btn_equip.SetSpriteName("border_ty_0001_0" + (int)equipLevelConfigVo.eEquipRare);

			int starLevel = curEquipVo.levelConfigVo == null ? 1 : curEquipVo.levelConfigVo.star_level;
			EquipData.Ins.SetStar(starArr, grid_equip_star, starLevel);
			grid_equip_star.SetActive(true);
		}
		else
		{
			int count = 0;
			foreach (EquipVo ev in EquipData.Ins.GetEquipList())
			{
				if (ev.configVo.eEquipType == eEquipType &&
					ev.messageVo.generalsType == 0 &&
					ev.configVo.eArmyTypeList.Contains(curGeneralVo.configVo.eArmyType))
				{
					count++;
				}
			}
			sp_equip_add.SetActive(count > 0);

			lbl_equip_reinforce.Text = string.Empty;
			sp_equip_icon.SetSpriteName("pic_dj_0002_0" + (int)eEquipType);
			btn_equip.SetSpriteName("border_ty_0001_0" + 1);
			grid_equip_star.SetActive(false);
		}

		if (EquipData.Ins.HasPowerfulEquip(eEquipType, curGeneralVo.configVo.eArmyType, curEquipVo))
		{
			sp_redpoint_btn_equip.SetActive(true);
		}
		else
		{
			sp_redpoint_btn_equip.SetActive(false);
		}
	}
	#endregion
}
