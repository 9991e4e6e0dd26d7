/*
 * Draws one grain print entry in a list. It shows the count or the configured maximum, a full
 * marker, the icon, the quality border, a red point, the level, and a star.
 */
using UnityEngine;

public class ComponentGrainPrintingItem : BaseComponentView
{
    public CCheckbox cb_wenyin;
    public CSprite sp_wenyin_border;
    public CSprite sp_wenyin_image;
    public CLabel lbl_wenyin_num;
    public CGameObject go_full;
    public CSprite sp_redpoint;
    public CLabel lbl_wenyin_lv;
    public CGameObject star;

    public GrainPrintingVo grainPrintingVo;
    public ComponentGrainPrintingItem()
        : base()
    {

    }

    protected override void GetCom()
    {
        this.cb_wenyin = panel.GetCom("(Checkbox)cb_wenyin") as CCheckbox;
        this.sp_wenyin_border = panel.GetCom("(Sprite)sp_wenyin_border") as CSprite;
        this.sp_wenyin_image = panel.GetCom("(Sprite)sp_wenyin_image") as CSprite;
        this.lbl_wenyin_num = panel.GetCom("(Label)lbl_wenyin_num") as CLabel;
        this.go_full = panel.GetCom("(GameObject)go_full") as CGameObject;
        this.sp_wenyin_image = panel.GetCom("(Sprite)sp_wenyin_image") as CSprite;
        this.sp_redpoint = panel.GetCom("(Sprite)sp_redpoint") as CSprite;
        this.lbl_wenyin_lv = panel.GetCom("(Label)lbl_wenyin_lv") as CLabel;

        this.star = panel.GetCom("(GameObject)star") as CGameObject;
    }

    public override void UpdateData()
    {
        if (grainPrintingVo != null
            && grainPrintingVo.messageVo != null
            && grainPrintingVo.configVo != null)
        {
            // When IsMaxCount reports true, the full marker shows and the label reads maxquantity
            // instead of the held count.
            go_full.Go.SetActive(grainPrintingVo.IsMaxCount());
            lbl_wenyin_num.Text = (grainPrintingVo.IsMaxCount() == true ?
                grainPrintingVo.configVo.maxquantity.ToString()
                : grainPrintingVo.messageVo.grainPrintingCount.ToString());

            sp_wenyin_image.SetSpriteName(grainPrintingVo.configVo.wenyinicon);
            // The border name is built from quality the same way as elsewhere. For example,
            // quality 2 gives "border_ty_0001_02".
            sp_wenyin_border.SetSpriteName("border_ty_0001_0" + grainPrintingVo.configVo.wenyinquality);

            sp_redpoint.Go.SetActive(HasRedPoint());

            lbl_wenyin_lv.Text = grainPrintingVo.configVo.wenyinlevel.ToString();
            // The star appears only for a level above 0. The level number is written either way.
            star.SetActive(grainPrintingVo.configVo.wenyinlevel > 0);
        }
    }

    //是否显示红点
    private bool HasRedPoint()
    {
        // The decision is left entirely to the GrainPrintingVo.
        return grainPrintingVo.HasGrainPrintRedPoint();
    }
}
