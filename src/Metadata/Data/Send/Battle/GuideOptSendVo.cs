/// <summary>
/// Request for a guide operation, serialised field by field in MessageMember order.
/// </summary>
public class GuideOptSendVo : BaseSendVo {

	[MessageMember(1)]
	public int type;
	[MessageMember(2)]
	public int sceneId;
	[MessageMember(3)]
	public int generalType;
	[MessageMember(4)]
	public int flag;
}
