/// <summary>
/// HUD component view exposing the creature sprite, looked up by name from its panel in GetCom.
/// </summary>
public class ComponentCreatureSpriteView : BaseComponentView
{
    public CSprite sp_creature_sprite;
    public ComponentCreatureSpriteView()
    {
    }
    protected override void GetCom()
    {
        this.sp_creature_sprite = (this.panel.GetCom("(Sprite)sp_creature_sprite") as CSprite);
    }
}
