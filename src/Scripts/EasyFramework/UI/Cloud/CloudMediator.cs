/*
 * Drives a two-part cloud overlay whose left and right halves slide in to cover the screen or
 * slide out to reveal it. CloudMask sets either end state instantly. CloudAppear and
 * CloudDisappear open the panel and then either animate between x offsets of 944 and 0 over one
 * second, or jump to the end state and call the callback at once. The last tween is kept alive so
 * IsTweenComplete can report whether it has finished.
 */
using UnityEngine;
using DG.Tweening;

public class CloudMediator : BaseMediator
{
    private CGameObject go_left;
    private CGameObject go_right;

    private Tweener tweenPosition;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/slg/panel_cloud");
    }

    protected override void GetCom()
    {
        go_left = panel.GetCom("(GameObject)go_left");
        go_right = panel.GetCom("(GameObject)go_right");
    }
    
    protected override void Init()
    {
        GetCom();
        SetFix((int)Panel.PanelEnum.cloud);
        SetMaskActive(false);
    }

    protected override void FirstOpen()
    {
        // Clearing the tween makes IsTweenComplete report true until an animation is started.
        tweenPosition = null;
    }

    public void CloudMask(bool isMask)
    {
        if (isMask)
        {
            go_left.Position = Vector2.zero;
            go_right.Position = Vector2.zero;
        }
        else
        {
            go_left.Position = new Vector2(-944f, 0);
            go_right.Position = new Vector2(944f, 0);
        }
    }

    public void CloudAppear(TweenCallback callback = null, bool smooth = true)
    {
        Open();
        if (smooth)
        {
            go_left.Position = new Vector2(-944f, 0);
            go_right.Position = new Vector2(944f, 0);
            // This uses the int getter, so each half moves in whole units. x runs from 944 down to
            // 0, which places the halves at -x and +x until both reach zero.
            tweenPosition = DOTween.To(() => { return 944; }, (x) =>
            {
                go_left.Position = new Vector2(-x, 0);
                go_right.Position = new Vector2(x, 0);
            }, 0, 1f);
            // Auto-kill is off so that IsTweenComplete can still query the tween after it
            // finishes.
            tweenPosition.SetAutoKill(false);
            tweenPosition.SetEase(Ease.Linear);
            tweenPosition.OnComplete(callback);
            tweenPosition.PlayForward();
        }
        else
        {
            // Without animation, the end state is set and the callback, if any, runs immediately.
            go_left.Position = Vector2.zero;
            go_right.Position = Vector2.zero;
            if(callback != null)
                callback();
        }
    }

    public void CloudDisappear(TweenCallback callback = null, bool smooth = true)
    {
        Open();
        if (smooth)
        {
            go_left.Position = Vector2.zero;
            go_right.Position = Vector2.zero;
            tweenPosition = DOTween.To(() => { return 0; }, (x) =>
            {
                go_left.Position = new Vector2(-x, 0);
                go_right.Position = new Vector2(x, 0);
            }, 944, 1f);
            tweenPosition.SetAutoKill(false);
            tweenPosition.SetEase(Ease.Linear);
            tweenPosition.OnComplete(callback);
            tweenPosition.PlayForward();
        }
        else
        {
            go_left.Position = new Vector2(-944f, 0);
            go_right.Position = new Vector2(944f, 0);
            if(callback != null)
                callback();
        }
    }

    public bool IsTweenComplete()
    {
        if (tweenPosition != null)
        {
            return tweenPosition.IsComplete();
        }
        return true;
    }
}
