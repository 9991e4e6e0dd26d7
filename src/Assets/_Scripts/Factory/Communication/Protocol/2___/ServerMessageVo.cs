/// <summary>
/// 服务器
/// </summary> 
public class ServerMessageVo : BaseMessageVo
{
    /// <summary>自增长id</summary>
    [MessageMember(1)]
    public int serverIndex;

    ///<summary>服务器id</summary>
    [MessageMember(2)]
    public int serverId;

    ///<summary>服务器名称</summary>
    [MessageMember(3)]
    public string serverName;

    ///<summary>服务器标志
    /// 0 关闭
    /// 1 新服
    /// 2 火爆
    /// 3 维护
    ///</summary>
    [MessageMember(4)]
    public int serverFlag;

    ///<summary>该服支持的排序类型，1代表最新开服时间降序，2代表开服时间顺序的降序</summary>
    [MessageMember(5)]
    public int sortIndex;
    //<summary>服务器套接字ip地址</summary>
    [MessageMember(6)]
    public string address;
    ///<summary>聊天服务器套接字ip地址</summary>
    [MessageMember(7)]
    public string chatAddress;
    /// <summary>
    /// Area id, message member 8.
    /// </summary>
    [MessageMember(8)]
    public int serverAreaId;
    /// <summary>
    /// Message member 9; false on a new instance.
    /// </summary>
    [MessageMember(9)]
    public bool Recommend;
    /// <summary>
    /// construct
    /// </summary>
    public ServerMessageVo()
        : base()
    {

    }

    /// <summary>
    /// Named values for serverFlag, which is itself a plain int. Compare with a cast, for example
    /// serverFlag == (int)EServerFlag.Hot when the flag is 2.
    /// </summary>
    public enum EServerFlag
    {
        Close = 0,
        New = 1,
        Hot = 2,
        Maintain = 3
    }
}
