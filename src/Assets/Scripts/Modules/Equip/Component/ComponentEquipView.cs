/*
 * Renders one equipment slot, either from a static EquipConfigVo or from an owned EquipVo. A click
 * opens EquipInfoMediator for whichever one is set. Init gathers the five star sprites into
 * starArr for EquipData.SetStar. The EquipVo path also adds an effect for new items, shows the
 * strengthen level in the name, and shows the general named by generalsType when there is one.
 */
using UnityEngine;

public class ComponentEquipView : BaseComponentView
{
    public CCheckbox cb_equip;
    public CButton btn_equip;
    public CSprite sp_equip_image;
    public CLabel lbl_equip_name;
    public CGrid grid_equip_star;
    public CSprite sp_equip_star_01;
    public CSprite sp_equip_star_02;
    public CSprite sp_equip_star_03;
    public CSprite sp_equip_star_04;
    public CSprite sp_equip_star_05;
    public CGameObject go_equip_general;
    public CLabel lbl_equip_general_name;
    public CSprite sp_redpoint;

    /// <summary>
    /// Each UpdateEquipInfo overload sets only its own field, so the other can keep a value from an
    /// earlier call; EquipBtnClick checks curEquipVo first.
    /// </summary>
    public EquipVo curEquipVo = null;
    public EquipConfigVo curEquipConfigVo = null;

    /// <summary>
    /// Indexes 0 to 4 hold stars 01 to 05 and are filled in Init.
    /// </summary>
    private CSprite[] starArr = new CSprite[5];
    /// <summary>
    /// Effect instance owned by this view; the next EquipVo update destroys it, so effects never
    /// stack.
    /// </summary>
    private GameObject isNewEffect = null;

    protected override void GetCom()
    {
        cb_equip = panel.GetCom("(Checkbox)cb_equip") as CCheckbox;
        btn_equip = panel.GetCom("(Button)btn_equip") as CButton;
        sp_equip_image = panel.GetCom("(Sprite)sp_equip_image") as CSprite;
        lbl_equip_name = panel.GetCom("(Label)lbl_equip_name") as CLabel;
        grid_equip_star = panel.GetCom("(Grid)grid_equip_star") as CGrid;
        sp_equip_star_01 = panel.GetCom("(Sprite)sp_equip_star_01") as CSprite;
        sp_equip_star_02 = panel.GetCom("(Sprite)sp_equip_star_02") as CSprite;
        sp_equip_star_03 = panel.GetCom("(Sprite)sp_equip_star_03") as CSprite;
        sp_equip_star_04 = panel.GetCom("(Sprite)sp_equip_star_04") as CSprite;
        sp_equip_star_05 = panel.GetCom("(Sprite)sp_equip_star_05") as CSprite;
        go_equip_general = panel.GetCom("(GameObject)go_equip_general");
        lbl_equip_general_name = panel.GetCom("(Label)lbl_equip_general_name") as CLabel;
        sp_redpoint = panel.GetCom("(Sprite)sp_redpoint") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        starArr[0] = sp_equip_star_01;
        starArr[1] = sp_equip_star_02;
        starArr[2] = sp_equip_star_03;
        starArr[3] = sp_equip_star_04;
        starArr[4] = sp_equip_star_05;

        btn_equip.SetClickDelegate(EquipBtnClick);
    }
    
    private void EquipBtnClick(CButton source)
    {
        if (curEquipVo != null)
        {
            MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(curEquipVo);
        }
        else if (curEquipConfigVo != null)
        {
            MediatorManager.Ins.GetBaseMediator<EquipInfoMediator>().ShowEquipInfo(curEquipConfigVo);
        }
    }

    /// <summary>
    /// Stores the config even when it is null, then returns early and leaves the widgets showing
    /// their previous content.
    /// </summary>
    public void UpdateEquipInfo(EquipConfigVo equipConfigVo)
    {
        curEquipConfigVo = equipConfigVo;

        if (equipConfigVo == null)
        {
            return;
        }

        sp_equip_image.SetSpriteName(equipConfigVo.icon);
        lbl_equip_name.Text = equipConfigVo.name;
        lbl_equip_name.SetColor(Const.GetRareColor(equipConfigVo.eEquipRare));
        // The border sprite name ends in the rarity number, so rarity 3 gives "border_ty_0001_03".
        btn_equip.SetSpriteName("border_ty_0001_0" + (int)equipConfigVo.eEquipRare);
        EquipData.Ins.SetStar(starArr, grid_equip_star, equipConfigVo.star_level);
        lbl_equip_general_name.Text = EquipData.Ins.GetArmyTypeDesc(equipConfigVo);
    }

    /// <summary>
    /// Any earlier effect is destroyed before the null check, so passing null also removes it.
    /// </summary>
    public void UpdateEquipInfo(EquipVo equipVo)
    {
        curEquipVo = equipVo;

        if (isNewEffect != null)
        {
            GameObject.Destroy(isNewEffect);
            isNewEffect = null;
        }

        if (equipVo == null)
        {
            return;
        }

        if (curEquipVo.isNew)
        {
            isNewEffect = Singleton<EffectManager>.Ins.AddUiEffect("zhuangbei_liuguang", sp_equip_image.tf, sp_equip_image.GetWidget(), true,0,false);
        }

        sp_equip_image.SetSpriteName(equipVo.configVo.icon);

        // Level 0 shows the bare name, and level 5 shows the name followed by " +5".
        if (equipVo.messageVo.strengthenLevel == 0)
        {
            lbl_equip_name.Text = equipVo.configVo.name;
        }
        else
        {
            lbl_equip_name.Text = equipVo.configVo.name + " +" + equipVo.messageVo.strengthenLevel;
        }

        lbl_equip_name.SetColor(Const.GetRareColor(equipVo.configVo.eEquipRare));
        btn_equip.SetSpriteName("border_ty_0001_0" + (int)equipVo.configVo.eEquipRare);

        // Without a level config the star count falls back to 1.
        int star = equipVo.levelConfigVo == null ? 1 : equipVo.levelConfigVo.star_level;
        EquipData.Ins.SetStar(starArr, grid_equip_star, star);

        GeneralVo generalVo = null;

        // A generalsType of 0 skips the lookup, so the general label is hidden.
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
