/// <summary>
/// Carries a salary office id and whether it was received. The handler passes it to
/// FiefSalaryData.UpdateFiefSalary, which updates the entry states and calls the delegates.
/// </summary>
public class FiefSalaryMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public int office;
    [MessageMemberAttribute(2)]
    public bool received;
}

public class FiefSalaryReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        FiefSalaryMessageVo messageVo = baseMessageVo as FiefSalaryMessageVo;
        FiefSalaryData.Ins.UpdateFiefSalary(messageVo);
    }
}
