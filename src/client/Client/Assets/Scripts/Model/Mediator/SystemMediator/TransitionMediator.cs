/*
 * Full-screen transition panel that turns a background sprite opaque or fades it in and calls one
 * pending callback when the chosen effect reaches its point. OpenLoading sets the effect type and
 * callback, Update advances the timer for that type each frame, and Close resets the type to none
 * and fires any callback still pending. ProcessDelegate runs a callback at most once unless the
 * callback installs a new one.
 */
using UnityEngine;
public enum ETransitionMediatorType
{
    none = 0, //无
    black = 1, //变黑色
    curtain_close = 2,//集中
    curtain_open = 3,//展开   

    curtain_close_black = 5, //集中黑幕
    curtain_open_black = 6,//展开黑幕
}
/// <summary>
/// 转场界面
/// </summary>
public class TransitionMediator : BaseMediator
{
    private float time = 0;
    private CSprite sp_bg;
    public ETransitionMediatorType eTransitionMediatorType = ETransitionMediatorType.none;
    public VoidDelegate voidDelegate;


    /// <summary>
    /// 加载界面
    /// </summary>
    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_transition");
    }

    /// <summary>
    /// 组件初始化
    /// </summary>
    protected override void Init()
    {
        SetFix(154);
        sp_bg = panel.GetCom<CSprite>("(Sprite)sp_LoadingBg");
    }

    /// <summary>
    /// 打开回调处理
    /// </summary>
    public override void UpdateWin()
    {

    }

    /// <summary>
    /// Calling again with the type already running only replaces the callback and does not restart
    /// the timer, so a black transition at 0.6 s still closes 0.4 s later.
    /// </summary>
    public void OpenLoading(ETransitionMediatorType type, VoidDelegate voidDelegate)
    {
        Open();
        this.voidDelegate = voidDelegate;
        if (eTransitionMediatorType == type)
        {
            return;
        }

        eTransitionMediatorType = type;
        if (type == ETransitionMediatorType.black)//全部改成立刻变黑
        {
            time = 0;
            SetLoadingBgAlpha(1.0f);
        }
        else if (type == ETransitionMediatorType.curtain_open)
        {
            time = 0;
            SetLoadingBgAlpha(0);
        }
        else if (type == ETransitionMediatorType.curtain_close)
        {
            time = 0;
            ProcessDelegate();
        }
    }

    public override void Update(float deltaTime)
    {
        // The sprite is already opaque here, so after one second the callback runs and the panel
        // closes.
        if (eTransitionMediatorType == ETransitionMediatorType.black)//全部改成立刻变黑
        {
            time += deltaTime;
            if (time >= 1)
            {
                ProcessDelegate();
                Close();
            }
        }
        else if (eTransitionMediatorType == ETransitionMediatorType.curtain_open)
        {
            time += deltaTime;
            SetLoadingBgAlpha(time * 2f);
            if (time >= 0.5)
            {
                ProcessDelegate();
            }
        }
        else if (eTransitionMediatorType == ETransitionMediatorType.curtain_close)
        {
            time += deltaTime;
            if (time >= 0.2)
            {
                Close();
            }
        }
    }
    /// <summary>
    /// Copies the callback first so that a callback which assigns a new one through OpenLoading
    /// keeps it; only an unchanged callback is cleared.
    /// </summary>
    private void ProcessDelegate()
    {
        if (voidDelegate != null)
        {
            VoidDelegate f = voidDelegate;
            voidDelegate();
            if (f == voidDelegate)
            {
                voidDelegate = null;
            }
        }
    }
    private void SetLoadingBgAlpha(float f)
    {
        if (f < 0)
        {
            f = 0;
        }
        else if (f > 1)
        {
            f = 1;
        }
        sp_bg.SetSpriteAlpha(f);
    }
    public override void Close(CButton source = null)
    {
        base.Close();
        eTransitionMediatorType = ETransitionMediatorType.none;
        if (voidDelegate != null)
        {
            voidDelegate();
            voidDelegate = null;
        }
    }

    public override void DestoryWin()
    {
        voidDelegate = null;
        base.DestoryWin();
    }
}
