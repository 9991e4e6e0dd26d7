/// <summary>
/// Carries one server text after an item is used; the handler shows that text, unchanged, in the
/// tips popup through MediatorManager.
/// </summary>
public class UseItemMessageVo : BaseMessageVo
{

    [MessageMember(1)]
    public string msg;

    public UseItemMessageVo()
    {

    }
}

public class UseItemNotify : BaseReceive
{
    public UseItemNotify()
    {

    }

    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UseItemMessageVo vo = baseMessageVo as UseItemMessageVo;

        MediatorManager.Ins.OpenTipsMediator(vo.msg);
    }
}
