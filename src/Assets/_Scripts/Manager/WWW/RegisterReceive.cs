/// <summary>
/// On a successful register reply, shows a tip made of the fixed prefix S followed by the returned
/// userid.
/// </summary>
internal class RegisterReceive : BaseReceive
{
    private const string S = "注册成功 userid:";

    public RegisterReceive()
        : base()
    {
    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        RegisterMessageVo receiveVo = baseMessageVo as RegisterMessageVo;
        MediatorManager.Ins.OpenTipsMediator(S + receiveVo.userid);
    }

}
