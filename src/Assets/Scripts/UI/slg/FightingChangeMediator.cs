/*
 * Shows a combat power popup for two seconds after each change. FightingChange opens the panel,
 * resets the timer and starts a one-second linear tween that moves the stored power from the old
 * value to the new one. Update copies that value into the label every frame, keeps the signed
 * difference visible until 1.5 seconds have passed, and then hides the whole group once the timer
 * reaches the lifetime.
 */
using DG.Tweening;

public class FightingChangeMediator : BaseMediator
{
    private CGameObject go_fighting_change;
    private CGameObject go_fighting;
    private CSprite sp_fighting;
    private CLabel lbl_fighting;
    private CLabel lbl_fighting_change;

    private const float PANEL_LIFE_TIME = 2f;
    private const float FIGHTING_CHANGE_LABEL_APPEAR = 0.5f;
    private const float FIGHTING_CHANGE_LABEL_DISAPPEAR = 1.5f;

    private const float FIGHTING_LABEL_CHANGE_TIME = 1f;

    //已经存在的时间
    private float timer = PANEL_LIFE_TIME;
    //战力
    private int fighting = 0;

    private Tweener tweener = null;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/panel_fighting_change");
    }

    protected override void GetCom()
    {
        go_fighting_change = panel.GetCom("(GameObject)go_fighting_change");
        go_fighting = panel.GetCom("(GameObject)go_fighting");
        sp_fighting = panel.GetCom("(Sprite)sp_fighting") as CSprite;
        lbl_fighting = panel.GetCom("(Label)lbl_fighting") as CLabel;
        lbl_fighting_change = panel.GetCom("(Label)lbl_fighting_change") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix(146);
        SetMaskActive(false);
    }

    protected override void FirstOpen()
    {
        fighting = 0;
        tweener = null;
        timer = PANEL_LIFE_TIME;
    }

    public override void Update(float deltaTime)
    {
        if(timer < PANEL_LIFE_TIME)
        {
            timer += deltaTime;
            //显示面板
            go_fighting_change.SetActive(true);
            lbl_fighting.Text = fighting.ToString();
            // The change label shows while the timer is below 1.5 seconds and is hidden for the
            // remaining half second of the panel's life.
            if(timer < FIGHTING_CHANGE_LABEL_DISAPPEAR)
            {
                lbl_fighting_change.SetActive(true);
            }
            else
            {
                lbl_fighting_change.SetActive(false);
            }
            //让sp_fighting自动组织判断添加建议自动左对齐
            float offsetX = (sp_fighting.Size.x - lbl_fighting.Size.x) / 2;
            sp_fighting.Position = new UnityEngine.Vector2(offsetX, 0);
        }
        else
        {
            go_fighting_change.SetActive(false);
        }
    }

    public void FightingChange(int oldFighting, int newFighting)
    {
        Open();
        timer = 0f;
        fighting = oldFighting;
        // The tween writes into the fighting field, which Update shows each frame, so the label
        // counts from the old value to the new one over one second.
        tweener = DOTween.To(() => { return fighting; }, (x) => { fighting = x; }, newFighting, FIGHTING_LABEL_CHANGE_TIME);
        tweener.SetEase(Ease.Linear);
        tweener.PlayForward();
        lbl_fighting.Text = oldFighting.ToString();
        int offFighting = newFighting - oldFighting;
        // A zero or negative difference gets no plus sign and is colored red.
        if(offFighting > 0)
        {
            lbl_fighting_change.Text = '+' + offFighting.ToString();
            lbl_fighting_change.SetColor(Const.greenTextColor);
        }
        else
        {
            lbl_fighting_change.Text = offFighting.ToString();
            lbl_fighting_change.SetColor(Const.redTextColor);
        }
    }
}
