/*
 * Drives one general slot in the instance team UI. RefreshUI shows a general's portrait, star
 * level, army icon, rarity border and a background chosen by grant state, while HideGeneralUI
 * returns the slot to an empty look. Clicking records the slot index in InstanceData and opens the
 * team-change window. The drag and hover callbacks only tint sprites gray or white.
 */
using UnityEngine;

public class ComponentInsGeneralItemView : BaseComponentView
{
    public CButton btn_item_border;
    public CSprite sp_item_icon;
    public CSprite sp_select_icon;

    private CGrid grid_general_star;
    private CSprite sp_general_star_01;
    private CSprite sp_general_star_02;
    private CSprite sp_general_star_03;

    private CSprite sp_soldier_icon;
    private CSprite sp_soldier_iconBg;

    /// <summary>
    /// Holds the star sprites in display order. Init fills the array, and RefreshUI hands it to
    /// GeneralData.SetStar together with the grid.
    /// </summary>
    private CSprite[] starArr = new CSprite[3];

    /// <summary>
    /// Not set in this class. BtnClick copies it to InstanceData.curSelectInsGeneralIndex before
    /// opening InstanceChangeTeamMediator.
    /// </summary>
    public int index;

    public UIDragDropContainer dropContainer;
    public GeneralUIDragDropItem dragItem;

    public ComponentInsGeneralItemView()
    {
    }

    protected override void GetCom()
    {
        btn_item_border = panel.GetCom("(Button)btn_item_border") as CButton;
        sp_item_icon = panel.GetCom("(Sprite)sp_item_icon") as CSprite;
        sp_select_icon = panel.GetCom("(Sprite)sp_select_icon") as CSprite;
        dropContainer = go.GetComponent<UIDragDropContainer>();
        // The drag item is taken from the border button's GameObject, so btn_item_border must be
        // fetched first.
        dragItem = btn_item_border.Go.GetComponent<GeneralUIDragDropItem>();

        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;

        sp_soldier_icon = panel.GetCom("(Sprite)sp_soldier_icon") as CSprite;
        sp_soldier_iconBg = panel.GetCom("(Sprite)sp_soldier_iconBg") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;
    }

    public void BtnClick(CButton source)
    {
        InstanceData.Ins.curSelectInsGeneralIndex = index;
        MediatorManager.Ins.GetBaseMediator<InstanceChangeTeamMediator>().Open();
    }

    public void StartDrag()
    {
        sp_item_icon.SetSpriteColor(Color.gray);
    }

    public void EndDrag()
    {
        sp_item_icon.SetSpriteColor(Color.white);
    }

    public void OnHover(bool isHover)
    {
        // Hover tints the portrait, border and selection sprites together, and leaving hover
        // restores white on all three.
        Color newColor = Color.white;
        if (isHover)
        {
            newColor = Color.gray;
        }

        sp_item_icon.SetSpriteColor(newColor);
        btn_item_border.SetSpriteColor(newColor);
        sp_select_icon.SetSpriteColor(newColor);
    }

    public void RefreshUI(GeneralVo generalVo)
    {
        // A null general leaves whatever the slot showed before; use HideGeneralUI to clear it.
        if (generalVo == null)
        {
            return;
        }

        if (generalVo.messageVo.grantState == 2)
        {
            sp_soldier_iconBg.SetSpriteName("border_wj_0005_02");
        }
        else
        {
            sp_soldier_iconBg.SetSpriteName("border_wj_0005_01");
        }

        sp_item_icon.SetActive(true);
        sp_item_icon.SetSpriteName("touxiang_" + generalVo.configVo.headsculpture);

        LeaderConfigVo configVo = generalVo.configVo;
        if (configVo != null)
        {
            //设置兵种属性和星级
            GeneralData.Ins.SetStar(starArr, grid_general_star, configVo.advancedLevel);
            sp_soldier_icon.SetSpriteName(configVo.armyIcon);

            // The border sprite suffix comes from the rarity enum's int value; for example, a
            // value of 3 gives border_ty_0001_03.
            btn_item_border.SetSpriteName("border_ty_0001_0" + (int)configVo.eGeneralRare);
        }
        else
        {
            sp_soldier_icon.SetActive(false);
            //设置兵种属性和星级
            GeneralData.Ins.SetStar(starArr, grid_general_star, 0);
        }
    }

    //清除界面,显示空底
    public void HideGeneralUI()
    {
        sp_item_icon.SetActive(false);
        // This is the same border sprite that a rarity value of 1 gives in RefreshUI. The select
        // icon is reset to white in case hover left it gray.
        btn_item_border.SetSpriteName("border_ty_0001_01");
        sp_select_icon.SetSpriteColor(Color.white);
    }
}
