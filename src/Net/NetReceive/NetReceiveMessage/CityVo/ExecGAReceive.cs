/*
 * Hands the whole reply to WorldData.UpdateExecGA first, then only its resource part to
 * ResourceData.UpdateResource.
 */
using UnityEngine;

/// <summary>
/// 执行管辖事件
/// </summary>
public class ExecGAReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        ExecGAMessageVo messageVo = baseMessageVo as ExecGAMessageVo;

        WorldData.Ins.UpdateExecGA(messageVo);
        ResourceData.Ins.UpdateResource(messageVo.resource);
    }
}
