/// <summary>
/// Component view holding a role info group and level, name and count labels. PositionPlayerFlag
/// fills level and name once and anchors the group at the head and the count at the center.
/// </summary>
public class ComponentPositionPlayerFlagInfoView : BaseComponentView
{
    public CGameObject go_role_info;
    public CLabel lbl_role_level;
    public CLabel lbl_role_name;
    public CLabel lbl_general_count;
    public ComponentPositionPlayerFlagInfoView()
    {
    }
    protected override void GetCom()
    {
        this.go_role_info = this.panel.GetCom("(GameObject)go_role_info");
        this.lbl_role_level = (this.panel.GetCom("(Label)lbl_role_level") as CLabel);
        this.lbl_role_name = (this.panel.GetCom("(Label)lbl_role_name") as CLabel);
        this.lbl_general_count = (this.panel.GetCom("(Label)lbl_general_count") as CLabel);
    }
}
