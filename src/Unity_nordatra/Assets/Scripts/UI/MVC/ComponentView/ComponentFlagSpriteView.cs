/// <summary>
/// Component view for a flag sprite on the small map, with a refresh marker and count label fetched
/// from the panel in GetCom. PositionNationFlag places it and shows or fills these parts.
/// </summary>
public class ComponentFlagSpriteView : BaseComponentView
{
    public CSprite sp_flag_sprite;
    public CGameObject go_monster_refresh;
    public CLabel lbl_monster_refresh_num;
    public ComponentFlagSpriteView()
    {
    }
    protected override void GetCom()
    {
        this.sp_flag_sprite = (this.panel.GetCom("(Sprite)sp_flag_sprite") as CSprite);
        this.go_monster_refresh = this.panel.GetCom("(GameObject)go_monster_refresh");
        this.lbl_monster_refresh_num = (this.panel.GetCom("(Label)lbl_monster_refresh_num") as CLabel);
    }
}
