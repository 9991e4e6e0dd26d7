/// <summary>
/// 由服务器推送的消息，玩家服资源信息
/// </summary> 
public class PushResourceMessageVo : BaseMessageVo
{
    /// <summary>玩家角色当前已预加载玩家服资源的完整数据</summary>
    [MessageMember(1)]
    public ResourceMessageVo resource;

    /// <summary>
    /// construct
    /// </summary>
    public PushResourceMessageVo()
        : base()
    {

    }
}
