/// <summary>
/// 玩家详情中的一个武将
/// </summary>
public class ComponentRoleIntroGeneralView : BaseComponentView
{
    public CButton btn_general;
    public CSprite sp_general_head;
    public CLabel lbl_general_name;
    public CLabel lbl_fight_point;
    public GeneralDetailMessageVo generalDetailMessageVo;

    /// <summary>
    /// Each name carries its kind prefix, so the panel builds a wrapper of the matching type.
    /// </summary>
    protected override void GetCom()
    {
        btn_general = panel.GetCom("(Button)btn_general") as CButton;
        sp_general_head = panel.GetCom("(Sprite)sp_general_head") as CSprite;
        lbl_general_name = panel.GetCom("(Label)lbl_general_name") as CLabel;
        lbl_fight_point = panel.GetCom("(Label)lbl_fight_point") as CLabel;
    }

    public void UpdateInfo()
    {
        // The general's config is looked up by leaderId; when it is missing the name is cleared,
        // but the head sprite keeps its previous picture.
        LeaderConfigVo configVo = ConfigManager.Ins.Get<LeaderConfigVo>(generalDetailMessageVo.leaderId);
        if (configVo != null)
        {
            // For example headsculpture 105 gives the sprite name "touxiang_105".
            sp_general_head.SetSpriteName("touxiang_" + configVo.headsculpture);
            lbl_general_name.Text = configVo.name;
        }
        else
        {
            lbl_general_name.Text = string.Empty;
        }
        // The fight point is written whether or not the config was found.
        lbl_fight_point.Text = generalDetailMessageVo.fightPoint.ToString();
    }
}
