
/// <summary>
/// Game entry request: identity and server fields 1 to 5, then client and device details.
/// </summary>
[MessageClassDefindAttribute(10207)]
public class PlayerEnterSendVo : BaseSendVo
{
	/// <summary>
	/// 玩家账户
	/// </summary>
	[MessageMemberAttribute(1)]
	public long userId;
	/// <summary>
	/// 玩家编号
	/// </summary>
	[MessageMemberAttribute(2)]
	public long roleId;
	/// <summary>
	/// 服务器Id
	/// </summary>
	[MessageMemberAttribute(3)]
	public int serverId;
	/// <summary>
	/// 第几个服
	/// </summary>
	[MessageMemberAttribute(4)]
	public int serverIndex;
	/// <summary>
	/// 大区
	/// </summary>
	[MessageMemberAttribute(5)]
	public int serverAreaId;
	/// <summary>
	/// 渠道号
	/// </summary>
	[MessageMemberAttribute(6)]
	public int channel;
	/// <summary>
	/// 二级渠道号
	/// </summary>
	[MessageMemberAttribute(7)]
	public string subChannel;
	/// <summary>
	/// 资源版本
	/// </summary>
	[MessageMemberAttribute(8)]
	public int resVersion;
	/// <summary>
	/// Device identifiers travel as strings.
	/// </summary>
	[MessageMemberAttribute(9)]
	public string mac;
	[MessageMemberAttribute(10)]
	public string imsi;
	[MessageMemberAttribute(11)]
	public string imei;
	/// <summary>
	/// 操作系统
	/// </summary>
	[MessageMemberAttribute(12)]
	public string platform;
	/// <summary>
	/// 网络运营商
	/// </summary>
	[MessageMemberAttribute(13)]
	public int provider;
	/// <summary>
	/// 网络类型
	/// </summary>
	[MessageMemberAttribute(14)]
	public int network;
	/// <summary>
	/// UA
	/// </summary>
	[MessageMemberAttribute(15)]
	public string ua;
	/// <summary>
	/// 语言
	/// </summary>
	[MessageMemberAttribute(16)]
	public int language;
}
