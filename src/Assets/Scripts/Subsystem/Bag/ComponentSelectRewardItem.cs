/// <summary>
/// One choosable reward in the box reward window. RefreshUI stores its position, clears its mark,
/// shows the reward item and picks its name from the config table matching the id's section. A
/// click clears every entry's mark through the mediator and then marks this one. Marking writes the
/// position to BagData.Ins.selectBoxRewardId.
/// </summary>
public class ComponentSelectRewardItem : BaseComponentView
{
    public CLabel lbl_box_name;
    public CGameObject go_item_pos;
    public CButton btn_select;
    public CSprite sp_select_icon;

    public bool isSelected;
    public int index;

    public ComponentSelectRewardItem()
    {
    }
    
    protected override void GetCom()
    {
        lbl_box_name = this.panel.GetCom("(Label)lbl_box_name") as CLabel;
        go_item_pos = this.panel.GetCom("(GameObject)go_item_pos");
        btn_select = this.panel.GetCom("(Button)btn_select") as CButton;
        sp_select_icon = this.panel.GetCom("(Sprite)sp_select_icon") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        btn_select.SetClickDelegate(BtnClickSelect);
    }

    void BtnClickSelect(CButton resource)
    {
        MediatorManager.Ins.GetBaseMediator<BagSelectBoxRewardMediator>().RefreshSelectIconShow();
        // The reset above also clears isSelected on entries held in the mediator's dictionary, so
        // a click on such an entry marks it rather than unmarking it.
        RefreshSelectIcon(!isSelected);
    }

    public void RefreshUI(int id,int num,int indexPos)
    {
        index = indexPos;
        RefreshSelectIcon(false);
        go_item_pos.ClearItem();
        ComponentItemView itemGo = go_item_pos.AddItem<ComponentItemView>();
        itemGo.ShowItem(id, num, 1, string.Empty, 0);
        // Integer division takes the section from the leading digits, as in 1010201 / 1000000 = 1;
        // a section matching no branch leaves the name label unchanged.
        int sectionId = id / 1000000;
        if (sectionId == (int)ItemType.Item)
        {
            ItemConfigVo itemConfigVo = ConfigManager.Ins.Get<ItemConfigVo>(id);
            lbl_box_name.Text = itemConfigVo.name;
        }
        else if (sectionId == (int)ItemType.General)
        {
            LeaderConfigVo leaderConfigVo = ConfigManager.Ins.Get<LeaderConfigVo>(id);
            lbl_box_name.Text = leaderConfigVo.name;
        }
        else if (sectionId == (int)ItemType.Equip)
        {
            EquipConfigVo equipConfigVo = ConfigManager.Ins.Get<EquipConfigVo>(id);
            lbl_box_name.Text = equipConfigVo.name;
        }
        else if (sectionId == (int)ItemType.Gem)
        {
            GemConfigVo gemConfigVo = ConfigManager.Ins.Get<GemConfigVo>(id);
            lbl_box_name.Text = gemConfigVo.gemname;
        }
    }

    public void RefreshSelectIcon(bool isSelect)
    {
        // Unmarking does not change selectBoxRewardId; only marking writes it.
        isSelected = isSelect;
        sp_select_icon.SetActive(isSelect);
        if (isSelected)
        {
            BagData.Ins.selectBoxRewardId = index;
        }
    }
}
