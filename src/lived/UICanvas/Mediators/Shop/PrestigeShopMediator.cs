/*
 * Runs the prestige shop window. Three tab checkboxes choose which of PrestigeShopMgr's config
 * lists fills a scroll panel of reusable item components. A countdown shows the time to the next
 * store reset, and the player's prestige is shown from an item count. It subscribes to
 * PrestigeShopData, so a buy update redraws one matching cell and the prestige label, and a store
 * refresh redraws the checked tab. When the countdown reaches zero, it sends one refresh request
 * and waits for next_refresh_time to move forward.
 */
using System.Collections.Generic;
using System;

public class PrestigeShopMediator : BaseMediator
{
	private CButton btn_close;
	private CLabel lbl_title;
	private CCheckbox cb_resource;
	private CCheckbox cb_item;
	private CCheckbox cb_treasure;
	private CButton btn_add;
	private CLabel lbl_cur_prestige;
	private CScrollPanel spl_items;
	private CLabel lbl_cd;
	private CLabel lbl_d_timerefresh;
	private CLabel lbl_resource;
	private CLabel lbl_item;
	private CLabel lbl_treasure;

	private List<CCheckbox> checkboxGroup = new List<CCheckbox>();

	double leftTime;
	/// <summary>
	/// Guards Update so the refresh request goes out once per expiry rather than every frame.
	/// </summary>
	private bool hadReqRefresh;

	List<ComponentPrestigeShopItem> itemList = new List<ComponentPrestigeShopItem>();
	List<PrestigeShopConfigVo> tempList = new List<PrestigeShopConfigVo>();

	public override void LoadWin()
	{
		LoadWinPrefab("panel/slg/prestige_shop/panel_prestige_shop");
	}

	protected override void GetCom()
	{
		btn_close = panel.GetCom("(Button)btn_close") as CButton;
		lbl_title = panel.GetCom("(Label)lbl_title") as CLabel;
		cb_resource = panel.GetCom("(Checkbox)cb_resource") as CCheckbox;
		cb_item = panel.GetCom("(Checkbox)cb_item") as CCheckbox;
		cb_treasure = panel.GetCom("(Checkbox)cb_treasure") as CCheckbox;
		btn_add = panel.GetCom("(Button)btn_add") as CButton;
		lbl_cur_prestige = panel.GetCom("(Label)lbl_cur_prestige") as CLabel;
		spl_items = panel.GetCom("(ScrollPanel)spl_items") as CScrollPanel;
		lbl_cd = panel.GetCom("(Label)lbl_cd") as CLabel;
		lbl_d_timerefresh = panel.GetCom("(Label)lbl_d_timerefresh") as CLabel;
		lbl_resource = panel.GetCom("(Label)lbl_resource") as CLabel;
		lbl_item = panel.GetCom("(Label)lbl_item") as CLabel;
		lbl_treasure = panel.GetCom("(Label)lbl_treasure") as CLabel;
	}

	protected override void FirstOpen()
	{
		GetCom();

		SetFix(107);

		InitDefault();

		checkboxGroup.Clear();
		itemList.Clear();    //a window loaded again (after a re-login's DestoryWin): the old window's items and checkboxes go
		cb_resource.SetGroup(checkboxGroup);
		cb_resource.SetStateChange(CheckboxStateChange);
		cb_item.SetGroup(checkboxGroup);
		cb_item.SetStateChange(CheckboxStateChange);
		cb_treasure.SetGroup(checkboxGroup);
		cb_treasure.SetStateChange(CheckboxStateChange);

		// These handlers are added with +=, and PrestigeShopData.Reset drops them.
		PrestigeShopData.Ins.OnPrestigeItemInfoChange += OnItemChange;
		PrestigeShopData.Ins.OnRefreshStore += OnRefreshStore;

		btn_close.SetClickDelegate(OnBtnClose);
		btn_add.SetClickDelegate(OnBtnAdd);

		// Fills the manager's three lists, which RefreshAPage reads for each tab.
		PrestigeShopMgr.Ins.GetPrestigeShopList();
	}

	void InitDefault()
	{
		lbl_title.Text = Language.GetTextByLanguageId(771);
		lbl_d_timerefresh.Text = Language.GetTextByLanguageId(775);
		lbl_resource.Text = Language.GetTextByLanguageId(772);
		lbl_item.Text = Language.GetTextByLanguageId(773);
		lbl_treasure.Text = Language.GetTextByLanguageId(774);
	}

	public override void Open()
	{
		base.Open();

		// Each open selects the treasure tab, and clearing the flag lets an already expired
		// countdown request again.
		cb_treasure.IsChecked = true;
		UpdatePrestigeNum();
		hadReqRefresh = false;
	}

	public override void Update(float deltaTime)
	{
		// Seconds left are recomputed every frame from the stored reset time and the server clock,
		// so a new next_refresh_time shows on the next frame.
		leftTime = (PrestigeShopData.Ins.next_refresh_time - Game.Ins.serverTime).TotalSeconds;
		if (leftTime > 0)
		{
			// A future reset time clears the flag, arming the next request for when that time
			// passes.
			hadReqRefresh = false;
			lbl_cd.Text = GameUtil.GetTimeStringChinese((int)leftTime);
		}
		else
		{
			if (!hadReqRefresh)
			{
				hadReqRefresh = true;
				PrestigeShopData.Ins.SendRefreshStoreReq((int)StoreType.shop_city);
			}
		}
	}

	void CheckboxStateChange(CCheckbox checkbox, bool state)
	{
		// Only the checkbox being checked triggers a redraw; one being unchecked is ignored.
		if (state)
		{
			if (checkbox == cb_resource)
			{
				RefreshAPage(PrestigeShopType.resource);
			}
			else if (checkbox == cb_item)
			{
				RefreshAPage(PrestigeShopType.item);
			}
			else if (checkbox == cb_treasure)
			{
				RefreshAPage(PrestigeShopType.treasure);
			}
		}
	}

	void RefreshAPage(PrestigeShopType type)
	{
		if (type == PrestigeShopType.resource)
		{
			tempList = PrestigeShopMgr.Ins.resource_list;
		}
		else if (type == PrestigeShopType.item)
		{
			tempList = PrestigeShopMgr.Ins.item_list;
		}
		else if (type == PrestigeShopType.treasure)
		{
			tempList = PrestigeShopMgr.Ins.treasure_list;
		}
		// Components are reused by index, and new ones are added only past the existing count.
		// With 6 components and a 4-row list, rows 0 to 3 are reconfigured and components 4 and 5
		// are hidden.
		int len = tempList.Count;
		for (int i = 0; i < len; i++)
		{
			if (i < itemList.Count)
			{
				itemList[i].SetActive(true);
				itemList[i].ResetConfig(tempList[i]);
				itemList[i].RefreshView();
			}
			else
			{
				ComponentPrestigeShopItem item = spl_items.AddItem<ComponentPrestigeShopItem>();
				item.ResetConfig(tempList[i]);
				item.RefreshView();
				itemList.Add(item);
			}
		}

		if (len < itemList.Count)
		{
			for (int i = len; i < itemList.Count; i++)
			{
				itemList[i].SetActive(false);
			}
		}

		// Lays the active components out again after some were shown, added or hidden.
		spl_items.Reposition(true);
	}

    void OnItemChange(int id)
    {
        if (!this.IsOpen)
        {
            return;
        }
        // Only the first component whose config id matches is redrawn, and the prestige label is
        // refreshed after it.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].theConfigVo.id == id)
            {
                itemList[i].RefreshView();
                break;
            }
        }
        this.UpdatePrestigeNum();
    }

    void OnRefreshStore()
    {
        if (cb_resource.IsChecked)
        {
            RefreshAPage(PrestigeShopType.resource);
        }
        if (cb_item.IsChecked)
        {
            RefreshAPage(PrestigeShopType.item);
        }
        if (cb_treasure.IsChecked)
        {
            RefreshAPage(PrestigeShopType.treasure);
        }
    }

	int prestigeNum;
	void UpdatePrestigeNum()
	{
		// A missing item or item message shows 0.
		prestigeNum = 0;
		ItemVo itemVo = ItemData.Ins.GetItem (1000009);
		if (itemVo != null && itemVo.messageVo != null)
		{
			prestigeNum = itemVo.messageVo.itemNum;
		}
		lbl_cur_prestige.Text = prestigeNum.ToString ();
	}


	void OnBtnClose(CButton btn)
	{
		Close ();
	}

	void OnBtnAdd(CButton btn)
	{
		// This window closes before the country-war window opens.
		Close ();
		MediatorManager.Ins.GetBaseMediator<CountryWarMediator> ().Open ();
	}
}
