using System;

/// <summary>
/// 聊天服务器: 一条聊天信息 (600005)
/// </summary>
public class ChatMessageVo : BaseMessageVo
{
    /// <summary>
    /// 频道 EChatType: 1系统 2世界 3国家 4私聊
    /// </summary>
    [MessageMember(1)]
    public int chatType;
    [MessageMember(2)]
    public long sendRoleId;
    [MessageMember(3)]
    public string sendRoleName;
    [MessageMember(4)]
    public int sendRoleImageId;
    [MessageMember(5)]
    public int sendRoleVipLevel;
    [MessageMember(6)]
    public int sendRoleCamp;
    [MessageMember(7)]
    public int sendRoleOfficialPosition;
    /// <summary>
    /// 私聊对象的名字
    /// </summary>
    [MessageMember(8)]
    public string receiveRoleName;
    [MessageMember(9)]
    public string sendText;
    [MessageMember(10)]
    public DateTime sendDateTime;
    /// <summary>
    /// 系统信息的提示配置(ChatTipConfigVo)及其跳转参数
    /// </summary>
    [MessageMember(11)]
    public int chatTipId;
    [MessageMember(12)]
    public string chatTipParam;
}
