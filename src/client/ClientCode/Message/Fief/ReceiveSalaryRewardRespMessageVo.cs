/*
 * Defines the empty claim request and its reply. The reply handler shows one item tip per reward,
 * then updates resources, then passes the embedded salary record to UpdateFiefSalary.
 * UpdateFiefSalary returns without changes when that record is null.
 */
using System.Collections.Generic;

public class ReceiveSalaryRewardReqSendVo : BaseSendVo
{

}

public class ReceiveSalaryRewardRespMessageVo : BaseMessageVo
{
    [MessageMemberAttribute(1)]
    public List<ShowItemMessageVo> rewards;
    [MessageMemberAttribute(2)]
    public ResourceMessageVo resource;
    [MessageMemberAttribute(3)]
    public FiefSalaryMessageVo salary;

    /// <summary>
    /// Makes rewards an empty list rather than null.
    /// </summary>
    public ReceiveSalaryRewardRespMessageVo()
    {
        rewards = new List<ShowItemMessageVo>();
    }
}

public class ReceiveSalaryRewardRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ReceiveSalaryRewardRespMessageVo messageVo = baseMessageVo as ReceiveSalaryRewardRespMessageVo;
        foreach (ShowItemMessageVo itemMessageVo in messageVo.rewards)
        {
            // Every tip gets the same fixed arguments after the item id and count.
            MediatorManager.Ins.OpenTipItemMediator(itemMessageVo.itemId, itemMessageVo.itemNum, 3, 0.5f, 0, -200);
        }
        ResourceData.Ins.UpdateResource(messageVo.resource);
        FiefSalaryData.Ins.UpdateFiefSalary(messageVo.salary);
    }
}
