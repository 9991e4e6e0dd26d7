using UnityEngine;

/// <summary>
/// 执行管辖事件
/// </summary>
public class ExecGAMessageVo : BaseMessageVo
{
    //当前执行管辖事件数据
    [MessageMember(1)]
    public GoveAffProgressInfoMessageVo proInfo;

    //获得的资源相关信息
    [MessageMember(2)]
    public ResourceMessageVo resource;
}
