
/// <summary>
/// Defines the role-creation request and its reply. The request carries account id, server ids,
/// avatar, name, channel data and resource version, each tagged with its message member number, and
/// the reply carries the created role.
/// </summary>
public class PlayerCreateSendVo : BaseSendVo
{
    [MessageMember(1)]
    public long userid;            //账号id
    [MessageMember(2)]
    public long serverId;          //区服id（区服表server_id)
    [MessageMember(3)]
    public int imageId;            //头像id
    [MessageMember(4)]
    public string rolename;
    [MessageMember(5)]
    public int serverIndex;        //所在服
    [MessageMember(6)]
    public int serverAreaId;       //所在分区
    [MessageMember(7)]
    public int channel;      //渠道
    [MessageMember(8)]
    public string subChannel; //渠道子ID
    [MessageMember(9)]
    public int resVersion;
}

public class PlayerCreateMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public RoleMessageVo role;        //角色
}
