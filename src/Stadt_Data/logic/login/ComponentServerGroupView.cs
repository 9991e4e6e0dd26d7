/// <summary>
/// 登录界面 服务器分组页签(每组10个服)
/// </summary>
public class ComponentServerGroupView : BaseComponentView
{
    public CCheckbox cb_server_group;
    public CLabel lbl_server_group_name;

    public ComponentServerGroupView()
        : base()
    {
    }

    protected override void GetCom()
    {
        // Both are looked up on this tab's own panel, so every tab can reuse the same node names
        // without clashing.
        cb_server_group = panel.GetCom("(Checkbox)cb_server_group") as CCheckbox;
        lbl_server_group_name = panel.GetCom("(Label)lbl_server_group_name") as CLabel;
    }
}
