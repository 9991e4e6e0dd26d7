/*
 * Loading progress window. StartProgress stores the completion callback, opens the window with a
 * tip and resets the bar to 0. SetProgressBarValue moves the bar and percent label while the
 * window is open. ProgressComplete fills the bar, closes the window, then runs the stored
 * callback.
 */
using UnityEngine;

//加载进度界面: 加载表格 进入游戏 切换场景时显示进度
public class ProgressMediator : BaseMediator
{
    private CProgressBar pb_progress;
    private CLabel lbl_tip;
    private CLabel lbl_progress;

    //进度完成时回调
    private VoidDelegate completeDelegate;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_progress");
    }

    protected override void GetCom()
    {
        pb_progress = panel.GetCom("(ProgressBar)pb_progress") as CProgressBar;
        lbl_tip = panel.GetCom("(Label)lbl_tip") as CLabel;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ProgressMediator);
    }

    //打开进度界面, 进度从0开始
    public void StartProgress(string tip, VoidDelegate completeDelegate = null)
    {
        // Stored before Open so the callback belongs to this run of the progress.
        this.completeDelegate = completeDelegate;
        Open();
        lbl_tip.Text = tip;
        SetProgressBarValue(0f);
    }

    //设置进度 0~1
    public void SetProgressBarValue(float value)
    {
        // Calls before StartProgress or after closing are ignored.
        if (!IsOpen)
        {
            return;
        }
        // Clamped to 0..1; e.g. 0.456 shows 46% after rounding, and 1.3 shows 100%.
        value = Mathf.Clamp01(value);
        pb_progress.SetValue(value);
        lbl_progress.Text = Mathf.RoundToInt(value * 100f) + "%";
    }

    //进度完成: 关闭界面
    public void ProgressComplete()
    {
        if (IsOpen)
        {
            SetProgressBarValue(1f);
            Close();
        }
        // The callback is cleared before it runs, so it fires once even if it starts a new
        // progress that stores a fresh callback.
        VoidDelegate complete = completeDelegate;
        completeDelegate = null;
        if (complete != null)
        {
            complete();
        }
    }
}
