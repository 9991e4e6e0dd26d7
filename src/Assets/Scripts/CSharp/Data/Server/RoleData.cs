/// <summary>
/// Defines the rename request, which carries the new name, and its reply, which carries the updated
/// role and resources. The receiver stores both; only when the rename card window is open does it
/// also close that window and show the success tip.
/// </summary>
public class ReNameReqSendVo : BaseSendVo
{
    [MessageMember(1)]
    public string newName;
}

public class ReNameRespMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public RoleMessageVo role;
    [MessageMember(2)]
    public ResourceMessageVo resource;
}

public class ReNameRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReNameRespMessageVo vo = baseMessageVo as ReNameRespMessageVo;
        RoleData.Ins.UpdateCurRole(vo.role);
        ResourceData.Ins.UpdateResource(vo.resource);
        if (MediatorManager.Ins.GetBaseMediator<ChangeNameCardMediator>().IsOpen) //如果打开,关闭界面
        {
            MediatorManager.Ins.GetBaseMediator<ChangeNameCardMediator>().Close();
            MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(1166));//改名成功
        }
    }
}
