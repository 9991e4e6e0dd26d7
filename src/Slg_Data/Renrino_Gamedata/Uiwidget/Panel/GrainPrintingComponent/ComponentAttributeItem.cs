/// <summary>
/// Draws one attribute row from an AttributeInfo. The AttributeInfo's flags decide whether the
/// number background, the unlock-level label and the lock icon appear.
/// </summary>
public class ComponentAttributeItem : BaseComponentView
{
    public CGameObject bg_sprite; 
    public CLabel lbl_num;
    public CLabel lbl_add_desc;
    public CLabel lbl_level;
    public CSprite lock_sprite;

    public ComponentAttributeItem()
        : base()
    {

    }

    protected override void GetCom()
    {
        this.bg_sprite = panel.GetCom("(GameObject)bg_sprite");
        this.lbl_num = this.panel.GetCom("(Label)lbl_num") as CLabel;
        this.lbl_add_desc = this.panel.GetCom("(Label)lbl_add_desc") as CLabel;
        this.lbl_level = this.panel.GetCom("(Label)lbl_level") as CLabel;
        this.lock_sprite = this.panel.GetCom("(Sprite)lock_sprite") as CSprite;
    }

    public void RefreshUI(AttributeInfo attrInfo)
    {
        this.bg_sprite.SetActive(attrInfo.showNumInfo);
        // The level is passed as a string to NumChangeToChinese before display.
        this.lbl_num.Text = Language.NumChangeToChinese(attrInfo.level.ToString());
        this.lbl_add_desc.Text = Const.GetColorString(attrInfo.attrDesc, attrInfo.color);

        // The label is the language text for id 166 followed by unLockLevel. It is filled even
        // when showLevelInfo hides it.
        this.lbl_level.Text = Language.GetTextByLanguageId(166) + attrInfo.unLockLevel.ToString();
        this.lbl_level.SetActive(attrInfo.showLevelInfo);
        this.lock_sprite.SetActive(attrInfo.showLock);
    }
}
