/*
 * A row label for the city info list. UpdateUI sets the text and picks the marker sprite
 * "ui_ty_0055_01" when isUp is true, or "ui_ty_0055_02" otherwise.
 */
using UnityEngine;

public class ComponentCityInfoArenaItem : BaseComponentView
{
    public CLabel lbl_name;
    public CSprite sp_remark;

    protected override void GetCom()
    {
        lbl_name = this.panel.GetCom("(Label)lbl_name") as CLabel;
        sp_remark = this.panel.GetCom("(Sprite)sp_remark") as CSprite;
    }

    public override void InitFontSettingKorea()
    {
        lbl_name.FontSize = 20;
    }

    public void UpdateUI(bool isUp, string str)
    {
        lbl_name.Text = str;
        if (isUp)
        {
            sp_remark.SetSpriteName("ui_ty_0055_01");
        }
        else
        {
            sp_remark.SetSpriteName("ui_ty_0055_02");
        }
    }
}
