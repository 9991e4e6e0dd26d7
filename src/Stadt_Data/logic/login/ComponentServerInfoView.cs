/// <summary>
/// 登录界面 服务器列表的一项: 服务器名 状态 有角色标记
/// </summary>
public class ComponentServerInfoView : BaseComponentView
{
    public ServerMessageVo serverMessageVo;

    public CButton btn_server_info;
    public CSprite sp_server_info_has_role;
    private CLabel lbl_server_info_name;
    private CLabel lbl_server_info_load;

    public ComponentServerInfoView()
        : base()
    {
    }

    /// <summary>
    /// The name and load labels are private, so they are only filled through UpdateData.
    /// </summary>
    protected override void GetCom()
    {
        btn_server_info = panel.GetCom("(Button)btn_server_info") as CButton;
        sp_server_info_has_role = panel.GetCom("(Sprite)sp_server_info_has_role") as CSprite;
        lbl_server_info_name = panel.GetCom("(Label)lbl_server_info_name") as CLabel;
        lbl_server_info_load = panel.GetCom("(Label)lbl_server_info_load") as CLabel;
    }

    public override void UpdateData()
    {
        // For example serverId 12 with name "S" shows "12服 S".
        lbl_server_info_name.Text = serverMessageVo.serverId + "服 " + serverMessageVo.serverName;
        //0关 1新 2爆 3维
        switch (serverMessageVo.serverFlag)
        {
            // A flag outside 0 to 3 leaves the load label with whatever text it had before.
            case 0:
                lbl_server_info_load.Text = "关";
                break;
            case 1:
                lbl_server_info_load.Text = "新";
                break;
            case 2:
                lbl_server_info_load.Text = "爆";
                break;
            case 3:
                lbl_server_info_load.Text = "维";
                break;
        }
        // The has-role mark is always hidden here, whatever the server data says.
        sp_server_info_has_role.SetActive(false);
    }
}
