/*
 * Sorts the city store's config rows into three display lists by shop type, and resolves an item's
 * display name from whichever config class its id maps to. GetPrestigeShopList fills
 * resource_list, item_list and treasure_list, which the prestige shop window reads one tab at a
 * time; GetItemName does not use those lists.
 */
using System.Collections.Generic;

public class PrestigeShopMgr
{
	BaseConfigVo baseConfigVo;
	public List<PrestigeShopConfigVo> resource_list = new List<PrestigeShopConfigVo>();
	public List<PrestigeShopConfigVo> item_list = new List<PrestigeShopConfigVo>();
	public List<PrestigeShopConfigVo> treasure_list = new List<PrestigeShopConfigVo>();
	
	public PrestigeShopMgr()
	{
	}

	public static readonly PrestigeShopMgr Ins = new PrestigeShopMgr();
	public void GetPrestigeShopList(){
		List<PrestigeShopConfigVo> list = ConfigManager.Ins.GetList<PrestigeShopConfigVo>();
		PrestigeShopConfigVo cVo = null;
		for (int i = 0; i < list.Count; i++)
		{
			cVo = list [i];
			// Rows that are null, belong to another store type or carry an unmatched shop type are
			// skipped.
			if (cVo != null)
			{
				if (cVo.storetype == (int)StoreType.shop_city)
				{
					if (cVo.type == (int)PrestigeShopType.resource)
					{
						resource_list.Add (cVo);
					}
					else if (cVo.type == (int)PrestigeShopType.item)
					{
						item_list.Add (cVo);
					}
					else if (cVo.type == (int)PrestigeShopType.treasure)
					{
						treasure_list.Add (cVo);
					}
				}
			}
		}
	}

	string itemNameStr = string.Empty;
	public string GetItemName(int itemId){
		// Reset first so an id matching none of the branches returns an empty string rather than
		// the previous name; a null lookup result fails every `is` test as well.
		itemNameStr = string.Empty;
		baseConfigVo = Singleton<IdSectionUtil>.Ins.GetConfigVo (itemId);
		if (baseConfigVo is ItemConfigVo)
		{
			ItemConfigVo itemCVo = baseConfigVo as ItemConfigVo;
			itemNameStr = itemCVo.name;
		}
		else if (baseConfigVo is GemConfigVo)
		{
			GemConfigVo gemCVo = baseConfigVo as GemConfigVo;
			itemNameStr = gemCVo.gemname;
		}
		else if (baseConfigVo is EquipConfigVo)
		{
			EquipConfigVo equipCVo = baseConfigVo as EquipConfigVo;
			itemNameStr = equipCVo.name;
		}
		else if (baseConfigVo is LeaderConfigVo)
		{
			LeaderConfigVo leaderCvo = baseConfigVo as LeaderConfigVo;
			itemNameStr = leaderCvo.name;
		}
		else if (baseConfigVo is FlagConfigVo)
		{
			FlagConfigVo flagCVo = baseConfigVo as FlagConfigVo;
			itemNameStr = flagCVo.name;
		}
		return itemNameStr;
	}
}
