/// <summary>
/// Shows full-screen effects in a window loaded from the panel_fullscreen_effect prefab. On first
/// open it fetches go_effect_parent, applies SetFix(165) and turns the mask off. PlayEffect opens
/// the window first, then plays the named UI effect under go_effect_parent's transform and widget.
/// </summary>
public class FullScreenEffectMediator : BaseMediator
{

    private CGameObject go_effect_parent;

    public FullScreenEffectMediator()
    {

    }

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/countrywar/panel_fullscreen_effect");
    }

    protected override void GetCom()
    {
        go_effect_parent = panel.GetCom("(GameObject)go_effect_parent");
    }

    protected override void FirstOpen()
    {
        GetCom();
        SetFix(165);
        SetMaskActive(false);
    }

    public override void Open()
    {
        base.Open();
    }

    public void PlayEffect(string effectName)
    {
        Open();
        Singleton<EffectManager>.Ins.PlayUiEffect(effectName, go_effect_parent.tf, go_effect_parent.GetWidget(), 0f, true);
    }
}
