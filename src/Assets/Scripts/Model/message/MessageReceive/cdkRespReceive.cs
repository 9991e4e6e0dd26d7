/*
 * Applies a redeem-code reply. The returned resources are stored through ResourceData, and each
 * won item is shown as a tip. Unlike ReceiveAwardReceive, no item is checked for being a general.
 */
using System.Collections.Generic;

/// <summary>
/// 兑换码 0905
/// </summary>
public class cdkRespMessageVo : BaseMessageVo
{
	/// <summary>
	/// 官职等资源
	/// </summary>
	[MessageMember(1)]
	public ResourceMessageVo resource;
	/// <summary>
	/// 中奖物品
	/// </summary>
	[MessageMember(2)]
	public List<ShowItemMessageVo> items = new List<ShowItemMessageVo>();
}

public class cdkRespReceive : BaseReceive
{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		cdkRespMessageVo vo = (cdkRespMessageVo)baseMessageVo;
		ResourceData.Ins.UpdateResource(vo.resource);
		foreach (ShowItemMessageVo item in vo.items)
		{
			MediatorManager.Ins.OpenTipItemMediator(item.itemId, item.itemNum, 3f, 0.5f, 0, -200f);
		}
	}
}
