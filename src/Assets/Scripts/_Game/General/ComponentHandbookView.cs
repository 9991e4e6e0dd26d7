/*
 * Displays one general as a reusable cell of the handbook grid. The owner assigns leaderConfigVo
 * and notRecruit, then calls UpdateGeneral to draw the portrait, rarity frame, army icon, name and
 * source badge from that config. A click hands the same two fields to GeneralIntroMediator, so
 * they must describe the general currently drawn. Reset clears only the data, for cells that fall
 * past the end of the list.
 */
using UnityEngine;

public class ComponentHandbookView : BaseComponentView
{
    public CButton btn_general;
    public CTexture sp_general_image;
    public TextureHandle textureHandle;
    public CGrid grid_general_star;
    public CSprite sp_general_star_01;
    public CSprite sp_general_star_02;
    public CSprite sp_general_star_03;
    public CSprite sp_general_border;
    public CSprite sp_general_grant_border;
    public CSprite sp_general_type;
    public CLabel lbl_general_name;
    public CGameObject go_general_not_recruited;
    public CSprite sp_source;

    public LeaderConfigVo leaderConfigVo;
    public bool notRecruit;

    private CSprite[] starArr = new CSprite[3];

    public ComponentHandbookView() { }

    protected override void GetCom()
    {
        btn_general = panel.GetCom("(Button)btn_general") as CButton;
        sp_general_image = panel.GetCom("(Texture)sp_general_image") as CTexture;
        // The TextureHandle sits on the portrait texture's own GameObject; UpdateGeneral and the
        // mediator's Close both work through it.
        textureHandle = sp_general_image.Go.GetComponent<TextureHandle>();
        grid_general_star = panel.GetCom("(Grid)grid_general_star") as CGrid;
        sp_general_star_01 = panel.GetCom("(Sprite)sp_general_star_01") as CSprite;
        sp_general_star_02 = panel.GetCom("(Sprite)sp_general_star_02") as CSprite;
        sp_general_star_03 = panel.GetCom("(Sprite)sp_general_star_03") as CSprite;
        sp_general_border = panel.GetCom("(Sprite)sp_general_border") as CSprite;
        sp_general_grant_border = panel.GetCom("(Sprite)sp_general_grant_border") as CSprite;
        sp_general_type = panel.GetCom("(Sprite)sp_general_type") as CSprite;
        lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
        go_general_not_recruited = panel.GetCom("(GameObject)go_general_not_recruited");
        sp_source = panel.GetCom("(Sprite)sp_source") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        starArr[0] = sp_general_star_01;
        starArr[1] = sp_general_star_02;
        starArr[2] = sp_general_star_03;
        btn_general.SetClickDelegate(GeneralBtnClick);
    }

    void GeneralBtnClick(CButton source)
    {
        // The cell's current config and recruit flag are passed as they are; after Reset these are
        // null and false.
        MediatorManager.Ins.GetBaseMediator<GeneralIntroMediator>().ShowHandbookGeneralIntro(leaderConfigVo, notRecruit);
    }

    public void UpdateGeneral()
    {
        // With no config assigned, the method changes nothing, so the cell keeps whatever it last
        // showed.
        if (leaderConfigVo != null)
        {
            Texture tex = Game.Ins.GetLeaderTextureByName(leaderConfigVo.headsculpture);
            // A texture already loaded for the headsculpture name is used directly. Otherwise the
            // handle is given a sprite name built from that name, e.g. headsculpture "x" gives
            // "wujiang_x".
            if (tex != null)
            {
                textureHandle.GetComponent<UITexture>().mainTexture = tex;
            }
            else
            {
                textureHandle.TexSpriteName = "wujiang_" + leaderConfigVo.headsculpture;
            }
            // The star grid is hidden for every general in this method.
            grid_general_star.SetActive(false);

            // The frame sprite name ends with the rarity's integer value, so a rarity cast from 4
            // selects "border_ty_0008_04".
            btn_general.SetSpriteName("border_ty_0008_0" + (int)leaderConfigVo.eGeneralRare);
            sp_general_border.SetSpriteColor(Const.GetBorderColor(leaderConfigVo.eGeneralRare));
            sp_general_grant_border.SetSpriteName("border_wj_0005_01");
            sp_general_type.SetSpriteName(leaderConfigVo.armyIcon);
            lbl_general_name.Text = leaderConfigVo.name;
            // The badge shows only when the config names a source. The else branch hides it so
            // that a reused cell does not keep a badge from the general it showed before.
            if (!string.IsNullOrEmpty(leaderConfigVo.source))
            {
                sp_source.SetActive(true);
                sp_source.SetSpriteName(leaderConfigVo.source);
                sp_source.Snap();
            }
            else
            {
                sp_source.SetActive(false);
            }
        }
    }

    public void Reset()
    {
        // Only the data is cleared; the visuals stay until UpdateGeneral runs again, so the caller
        // hides the object as well.
        notRecruit = false;
        leaderConfigVo = null;
    }
}
