/*
 * Network message types for the prestige shop; MessageMember numbers give each field's position in
 * the message. StoreBuyInfoSyn stores one pushed buy record. ExchangeResp updates resources, then
 * the buy record, then shows the rewards. RefreshStoreResp stores the next reset time and the
 * changed buy records and then raises OnRefreshStore. ExchangeReq and RefreshStoreReq are the
 * requests that lead to these two responses.
 */
using System;
using System.Collections.Generic;

public class StoreBuyInfoMessage : BaseMessageVo{
	//id为配置【store】中的id
	[MessageMember(1)]
	public int id;
	//购买次数
	[MessageMember(2)]
	public int buyCount;
}

public class StoreBuyInfoSyn : BaseReceive{
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		StoreBuyInfoMessage message = baseMessageVo as StoreBuyInfoMessage;
		// The record is applied as the server sent it; PrestigeShopData is left to merge it with
		// what it holds.
		PrestigeShopData.Ins.UpdateAStoreBuyInfo(message);
	}
}

public class StoreInfo : BaseMessageVo{
	//商店类型
	[MessageMember(1)]
	public int type;
	//下一次重置时间
	[MessageMember(2)]
	public DateTime nextResetTime;
}

public class ExchangeReq : BaseSendVo {
	//兑换商品id
	[MessageMember(1)]
	public int id;
}

public class ExchangeRspMsgVo : BaseMessageVo {
	//兑换的商品id
	[MessageMember(1)]
	public int id;
	//显示的道具
	[MessageMember(2)]
	public List<ShowItemMessageVo> showItemMessageVos;
	[MessageMember(3)]
	public ResourceMessageVo resource;
	[MessageMember(4)]
	public StoreBuyInfoMessage buyinfo;
}

public class ExchangeResp : BaseReceive{
	public ExchangeResp ()
	{
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		// The buy record is updated before the rewards popup, so the shop data already shows the
		// new count when rewards appear.
		ExchangeRspMsgVo bakRes = baseMessageVo as ExchangeRspMsgVo;
		//刷新资源数量
		ResourceData.Ins.UpdateResource(bakRes.resource);
		//更新商品购买记录
		PrestigeShopData.Ins.UpdateAStoreBuyInfo(bakRes.buyinfo);
		//弹出奖励窗
		CountryWarMgr.Ins.ShowRewards(bakRes.showItemMessageVos);
	}
}


//刷新商店
public class RefreshStoreReq : BaseSendVo{
	//商店类型
	[MessageMember(1)]
	public int type;
}

public class RefreshStoreMessageVo : BaseMessageVo {
	//下一次的刷新时间
	[MessageMember(1)]
	public StoreInfo storeinfo;
	//改变了的购买信息
	[MessageMember(2)]
	public List<StoreBuyInfoMessage> changedBuyInfos;
}

public class RefreshStoreResp : BaseReceive{
	public RefreshStoreResp ()
	{
	}
	
	protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo){
		RefreshStoreMessageVo bakRes = baseMessageVo as RefreshStoreMessageVo;

		//刷新时间
		PrestigeShopData.Ins.RefreshNextTime(bakRes.storeinfo);
		// Both the time and the records are stored before the listeners run, so they read the
		// refreshed data.
		PrestigeShopData.Ins.SetStoreBuyInfo(bakRes.changedBuyInfos);
		
		// OnRefreshStore is optional; with no listeners the stored data simply waits for the next
		// redraw.
		if(PrestigeShopData.Ins.OnRefreshStore != null) {
			PrestigeShopData.Ins.OnRefreshStore();
		}
	}
}
