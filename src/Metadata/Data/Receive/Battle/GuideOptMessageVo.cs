/*
 * Server reply for a guide operation, mapped by MessageMember order. GuideOptReceive reads type to
 * decide which of the other fields it uses.
 */
using System.Collections.Generic;

public class GuideOptMessageVo : BaseMessageVo {

	[MessageMember(1)]
	public int type;
	[MessageMember(2)]
	public int sceneId;
	[MessageMember(3)]
	public int generalType;
	[MessageMember(4)]
	public ResourceMessageVo resource;
	[MessageMember(5)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();
	[MessageMember(6)]
	public GeneralMessageVo general;

}
