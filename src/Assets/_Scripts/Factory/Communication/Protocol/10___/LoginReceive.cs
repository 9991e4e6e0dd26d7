/// <summary>
/// Handles a successful login reply. It passes the user, server list, role list and notices to
/// LoginData, then calls LoginMediator.LoginSuccess and closes ConnectMediator, so the stored data
/// is already set when LoginSuccess runs.
/// </summary>
public class LoginReceive : BaseReceive
{
    public LoginReceive()
        : base()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        LoginMessageVo receiveVo = baseMessageVo as LoginMessageVo;
        LoginData.Ins.SetCurUser(receiveVo.user);
        LoginData.Ins.SetAllServers(receiveVo.servers);
        LoginData.Ins.SetAllRoles(receiveVo.roles);
        LoginData.Ins.SetNotices(receiveVo.notices);


        MediatorManager.Ins.GetBaseMediator<LoginMediator>().LoginSuccess();

        MediatorManager.Ins.GetBaseMediator<ConnectMediator>().Close();
    }
}
