/*
 * Keeps the client's city-store state: per-item buy records, the next reset time and a refresh
 * interval read from config. Server data arrives through SetStoreBuyInfo, through SetNextResetTime
 * or RefreshNextTime, and through UpdateAStoreBuyInfo, which raises OnPrestigeItemInfoChange so an
 * open shop window redraws one cell. SetStoreBuyInfo has to run before UpdateAStoreBuyInfo or
 * GetBuyCount, because both walk its list.
 */
using System.Collections.Generic;
using System;

public class PrestigeShopData : BaseData
{
    private int refresh_interval;
	public DateTime next_refresh_time; //下次刷新时间

    public static PrestigeShopData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<PrestigeShopData>();
        }
    }

    public override void Reset()
    {
		OnPrestigeItemInfoChange=null;
		OnRefreshStore = null;
    }

    public override void Init()
    {
        // The value holds ';'-separated 'key|hours' entries, and key 1 sets the interval in
        // seconds. For example, "1|8" gives 8 * 3600 = 28800, and a later key-1 entry overwrites
        // an earlier one.
        string[] arr = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue((int)DefineConst.ConstEnum.NPC_Shop).Trim().Split(';');
        for (int i = 0; i < arr.Length; i++)
        {
            string[] arrItem = arr[i].Split('|');
            if (int.Parse(arrItem[0]) == 1)
            {
                refresh_interval = (int.Parse(arrItem[1]) * 3600);
            }
        }
    }

    public Action<int> OnPrestigeItemInfoChange;

    public Action OnRefreshStore;

	public List<StoreBuyInfoMessage> curBuyInfoMessageList;
	public void SetStoreBuyInfo(List<StoreBuyInfoMessage> vo)
	{
		// Null becomes an empty list so the loops in the methods below still have a list to walk.
		if (vo == null)
		{
			curBuyInfoMessageList = new List<StoreBuyInfoMessage> ();
			return;
		}
		curBuyInfoMessageList = vo;
	}

	public void SetNextResetTime(List<StoreInfo> storeInfos){
		// Only the first shop_city entry counts; with none, next_refresh_time keeps its old value.
		for (int i = 0; i < storeInfos.Count; i++)
		{
			if (storeInfos[i].type == (int)StoreType.shop_city)
			{
				next_refresh_time = storeInfos [i].nextResetTime;
				break;
			}
		}
	}
	public void RefreshNextTime(StoreInfo storeInfo){
		if (storeInfo.type == (int)StoreType.shop_city)
		{
			next_refresh_time = storeInfo.nextResetTime;
		}
	}
	//刷新一个cell
	public void UpdateAStoreBuyInfo(StoreBuyInfoMessage vo)
	{
		if (vo == null)
		{
			return;
		}

		// A record with the same id is updated in place, otherwise the message itself is appended;
		// listeners get the id either way.
		bool isAdd = false;
		for (int i = 0; i < curBuyInfoMessageList.Count; i++)
		{
			if (curBuyInfoMessageList[i].id == vo.id)
			{
				isAdd = true;
                curBuyInfoMessageList[i].UpdateData(vo);

                break;
			}
		}
		if (!isAdd)
		{
			curBuyInfoMessageList.Add(vo);
		}

        if (this.OnPrestigeItemInfoChange != null)
        {
            this.OnPrestigeItemInfoChange(vo.id);
        }
	}
	public int GetBuyCount(int id){
		// An id with no record reports 0 purchases.
		int buyCount = 0;
		for (int i = 0; i < curBuyInfoMessageList.Count; i++)
		{
			if (curBuyInfoMessageList [i].id == id)
			{
				buyCount = curBuyInfoMessageList[i].buyCount;
				break;
			}
		}
		return buyCount;
	}
	// 兑换
	public void SendExchangeReq(int id){
		ExchangeReq vo = new ExchangeReq();
		vo.id = id;
		NetManager.Ins.SendSocket(vo);
	}
	// 发送商店刷新请求
	public void SendRefreshStoreReq(int type){
		RefreshStoreReq vo=new RefreshStoreReq ();
		vo.type = type;
		NetManager.Ins.SendSocket (vo);
	}
}
