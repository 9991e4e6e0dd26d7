/// <summary>
/// Shows one cost item. After base.Init, the button is hooked to open ItemInfoMediator for itemId,
/// so the owner must set itemId before the button is clicked.
/// </summary>
public class ComponentEquipCostItemView : BaseComponentView
{
    public CButton btn_item;
    public CSprite sp_item;
    public CLabel lbl_item;

    public int itemId;

    protected override void GetCom()
    {
        btn_item = panel.GetCom("(Button)btn_item") as CButton;
        sp_item = panel.GetCom("(Sprite)sp_item") as CSprite;
        lbl_item = panel.GetCom("(Label)lbl_item") as CLabel;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);

        btn_item.SetClickDelegate(ItemBtnClick);
    }

    private void ItemBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<ItemInfoMediator>().OpenUI(itemId);
    }
}
