/*
 * Shows every role of the account from LoginData in one text label, rebuilt on each Open, and
 * closes from the close button.
 */
using System.Text;

/// <summary>
/// 选择角色 列出当前账号在各区服的角色(LoginData)
/// </summary>
public class RoleSelectMediator : BaseMediator
{
    private CLabel lbl_roles;
    private CButton btn_close;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/role/panel_role_select");
    }

    protected override void GetCom()
    {
        lbl_roles = panel.GetCom("(Label)lbl_roles") as CLabel;
        btn_close = panel.GetCom("(Button)btn_close") as CButton;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.RoleSelectMediator);
        btn_close.SetClickDelegate(Close);
    }

    public override void Open()
    {
        base.Open();
        StringBuilder sb = new StringBuilder();
        foreach (RoleMessageVo role in LoginData.Ins.GetAllRoles())
        {
            // One line per role: name, " Lv.", level, a space and the server index, for example
            // "Hero Lv.12 3". An empty list leaves the label empty.
            sb.Append(role.rolename).Append(" Lv.").Append(role.level).Append(" ").Append(role.serverIndex).Append('\n');
        }
        lbl_roles.Text = sb.ToString();
    }
}
