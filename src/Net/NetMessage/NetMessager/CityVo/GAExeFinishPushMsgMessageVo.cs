/*
 * Push for a finished governance affair: its awards, progress id, city, resulting resources, and
 * whether auto-run goes on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 推送管辖事件完成信息
/// </summary>
public class GAExeFinishPushMsgMessageVo : BaseMessageVo
{
    //当前管辖事件完成结果数据
    [MessageMember(1)]
    public List<ShowItemMessageVo> awards = new List<ShowItemMessageVo>();

    /// <summary>
    /// Typed long, as is GoveAffProgressInfoMessageVo.id.
    /// </summary>
    [MessageMember(2)]
    public long gaProgressId;

    //城池ID
    [MessageMember(3)]
    public int cityId;

    //管辖事件完成后的资源信息
    [MessageMember(4)]
    public ResourceMessageVo resource;

    //管辖事件完成后 是否继续自动执行
    [MessageMember(5)]
    public bool isAutoState;
}
