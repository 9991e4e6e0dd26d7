/*
 * Fills a flag tip row from FlagConfigVo: RefreshUI looks up a config id built from the flag id,
 * sets the icon, and picks a name by Streng_type.
 */
using UnityEngine;


public class ComponentFlagTipItem : BaseComponentView
{
    public CSprite sp_flag_icon; //军旗的图标 
    public CLabel lbl_name; //军旗的名称
    public CLabel lbl_unopen;//军旗的未开启
    public CProgressBar reward_hp; //成长值
    public CLabel lbl_progress; //进度
    protected override void GetCom()
    {
        sp_flag_icon = panel.GetCom("(Sprite)sp_flag_icon") as CSprite;
        lbl_name = panel.GetCom("(Label)lbl_name") as CLabel;
        reward_hp = panel.GetCom("(ProgressBar)reward_hp") as CProgressBar;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
        lbl_unopen = panel.GetCom("(Label)lbl_unopen") as CLabel;
    }

    public void RefreshUI(int flagId)
    {
        // The config id is flagId * 10000 + 100; for example, flag 3 reads entry 30100.
        var id = flagId * 10000 + 100 ;
        FlagConfigVo tem = ConfigManager.Ins.Get<FlagConfigVo>(id);
        if (tem != null)
        {
            sp_flag_icon.SetSpriteName(tem.icon);
            // A Streng_type other than 3 or 4 leaves the name label as it was, and a missing entry
            // changes nothing.
            if (tem.Streng_type == 3)
            {
                lbl_name.Text = Language.GetTextByLanguageId(94);
            }
            else if (tem.Streng_type == 4)
            {
                lbl_name.Text = Language.GetTextByLanguageId(95);
            }
        }
    }

}
