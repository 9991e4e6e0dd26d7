/// <summary>
///（建筑）刷新事件
/// </summary>
public class RefreshBuildEventReq : BaseSendVo
{
}
