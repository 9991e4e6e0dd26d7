using System.Collections.Generic;

/// <summary>
/// 登录,所有的数据
/// </summary> 
public class LoginMessageVo : BaseMessageVo
{
    /// <summary>用户</summary>
    [MessageMember(1)]
    public UserMessageVo user;

    /// <summary>服务器列表</summary>
    [MessageMember(2)]
    public List<ServerMessageVo> servers = new List<ServerMessageVo>();

    /// <summary>角色列表</summary>
    [MessageMember(3)]
    public List<RoleMessageVo> roles = new List<RoleMessageVo>();


    /// <summary>公告列表</summary>
    [MessageMember(4)]
    public List<NoticeMessageVo> notices = new List<NoticeMessageVo>();

    /// <summary>
    /// construct
    /// </summary>
    public LoginMessageVo()
        : base()
    {

    }
}
