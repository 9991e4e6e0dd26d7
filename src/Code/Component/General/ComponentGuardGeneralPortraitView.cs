/*
 * Shows a small general portrait. When generalVo is set, UpdateInfo picks a border from the
 * general's rarity and a head image from its headsculpture; otherwise it shows the _01 border and
 * no image.
 */
using UnityEngine;

public class ComponentGuardGeneralPortraitView : BaseComponentView
{

    public CCheckbox cb_general;
    public CSprite sp_general_border;
    public CSprite sp_general_image;


    public GeneralVo generalVo;

    protected override void GetCom()
    {
        cb_general = panel.GetCom("(Checkbox)cb_general") as CCheckbox;
        sp_general_border = panel.GetCom("(Sprite)sp_general_border") as CSprite;
        sp_general_image = panel.GetCom("(Sprite)sp_general_image") as CSprite;
    }

    public void UpdateInfo()
    {
        if (generalVo != null)
        {
            // The rarity enum's int value is appended to the prefix, so a value of 3 gives
            // "border_ty_0001_03".
            sp_general_border.SetSpriteName("border_ty_0001_0" + (int)generalVo.configVo.eGeneralRare);
            sp_general_image.SetSpriteName("touxiang_" + generalVo.configVo.headsculpture);
        }
        else
        {
            sp_general_border.SetSpriteName("border_ty_0001_01");
            sp_general_image.SetSpriteName(string.Empty);
        }
    }
}
