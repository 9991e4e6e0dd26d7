/// <summary>
/// Shows up to five holder sprites laid out in a grid, with a background sized to fit them. Init
/// copies sp_v1 to sp_v5 into holderArr after base.Init, so GetCom must already have set those
/// sprites by then. RefreshHolder shows the first m_BtnCount sprites, repositions the grid, and
/// sets sp_bg's width to (count − 1) × cellWidth + sp_v1's width. For example, 3 sprites with a
/// cellWidth of 80 and a sprite width of 60 give a width of 220.
/// </summary>
public class ComponentHolderView : BaseComponentView
{
    public CSprite sp_bg;
    public CGrid grid_holder;
    public CSprite sp_v1;
    public CSprite sp_v2;
    public CSprite sp_v3;
    public CSprite sp_v4;
    public CSprite sp_v5;
    private CSprite[] holderArr = new CSprite[5];

    protected override void GetCom()
    {
        sp_bg = panel.GetCom("(Sprite)sp_bg") as CSprite;
        grid_holder = panel.GetCom("(Grid)grid_holder") as CGrid;
        sp_v1 = panel.GetCom("(Sprite)sp_v1") as CSprite;
        sp_v2 = panel.GetCom("(Sprite)sp_v2") as CSprite;
        sp_v3 = panel.GetCom("(Sprite)sp_v3") as CSprite;
        sp_v4 = panel.GetCom("(Sprite)sp_v4") as CSprite;
        sp_v5 = panel.GetCom("(Sprite)sp_v5") as CSprite;
    }

    public override void Init(CPanel panel)
    {
        base.Init(panel);
        holderArr[0] = sp_v1;
        holderArr[1] = sp_v2;
        holderArr[2] = sp_v3;
        holderArr[3] = sp_v4;
        holderArr[4] = sp_v5;
    }

    public void RefreshHolder(int m_BtnCount)
    {
        for (int i = 0; i < holderArr.Length; i++)
        {
            holderArr[i].SetActive(i < m_BtnCount);
        }
        grid_holder.Reposition();
        int gapCount = m_BtnCount - 1;
        sp_bg.Size = new UnityEngine.Vector2(gapCount * grid_holder.uiGrid.cellWidth + sp_v1.Size.x, sp_bg.Size.y);
    }
}
