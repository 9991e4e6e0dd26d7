/*
 * A preview row for a system that is not yet open, filled from the SystemOpenConfigVo with the
 * given id.
 */
using UnityEngine;

public class ComponentPreviewItem : BaseComponentView
{
    public CSprite sp_preview_icon1;
    public CLabel lbl_preview_des1;

    protected override void GetCom()
    {
        sp_preview_icon1 = panel.GetCom("(Sprite)sp_preview_icon1") as CSprite;
        lbl_preview_des1 = panel.GetCom("(Label)lbl_preview_des1") as CLabel;
    }
    public void SetItem(int id)
    {
        SystemOpenConfigVo configVo = ConfigManager.Ins.Get<SystemOpenConfigVo>(id);
        if (configVo != null)
        {
            sp_preview_icon1.SetSpriteName(configVo.icon);
            // The preview text is a format string; for example, "{0} opens at Lv.{1}" with name X
            // and LevelUnLock [10] gives "X opens at Lv.10". A missing config leaves the row as it
            // was.
            lbl_preview_des1.Text = string.Format(configVo.describe_pre, configVo.name, configVo.LevelUnLock[0]);//参数顺序：系统名，等级
        }
    }
}
