using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获取玩家建筑信息（添加基础建立，登录时推送）
/// </summary>
public class PushBuildMessageVo : BaseMessageVo
{
    /// <summary>
    /// 建筑消息返回
    /// </summary>
    [MessageMember(1)]
    public List<BuildingMessageVo> builds = new List<BuildingMessageVo>();
}
