/*
 * Full-screen mask window that blocks clicks while staying invisible, since Init makes its mask
 * texture fully transparent. CanNotControl opens it and sets leftTime, and Update counts leftTime
 * down each frame and closes the window at zero. Open and Close both reset leftTime to 0, so a
 * mask opened with plain Open stays until closed explicitly.
 */
using UnityEngine;

//全屏遮罩界面: 操作过程中(强化 升级动画...)挡住所有点击
public class MaskMediator : BaseMediator
{
    //CanNotControl 剩余的时间, 到时自动关闭
    private float leftTime;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_mask");
    }

    protected override void Init()
    {
        SetFix((int)eMediatorDepth.MaskMediator);
        SetMaskActive(true);
        //透明遮罩
        maskView.tx_mask.SetTextureAlpha(0f);
    }

    public override void Open()
    {
        base.Open();
        leftTime = 0f;
        // Open drops any click callback left from an earlier use of the mask.
        maskView.btn_mask.SetClickDelegate(null);
    }

    public override void Close(CButton source = null)
    {
        leftTime = 0f;
        base.Close(source);
    }

    //点击遮罩时回调
    public void SetBtnClickDelegate(ClickDelegate clickDelegate)
    {
        if (!isInit)
        {
            return;
        }
        maskView.btn_mask.SetClickDelegate(clickDelegate);
    }

    //time秒内不可操作
    public void CanNotControl(float time)
    {
        Open();
        // Set after Open, because Open resets leftTime to 0 and would cancel the timer.
        leftTime = time;
    }

    public override void Update(float deltaTime)
    {
        if (leftTime <= 0f)
        {
            return;
        }
        leftTime -= deltaTime;
        if (leftTime <= 0f)
        {
            Close();
        }
    }
}
