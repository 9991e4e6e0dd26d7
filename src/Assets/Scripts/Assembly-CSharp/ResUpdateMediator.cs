/// <summary>
/// 资源更新界面(注册在MvcManager 层次eMediatorDepth.ResUpdateMediator)
/// HashManager下载有变化的表格时打开: 显示已下载/要下载的表格数 最后一个下载完关闭
/// </summary>
public class ResUpdateMediator : BaseMediator
{
    private CProgressBar pb_progress;
    private CLabel lbl_progress;

    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_res_update");
    }

    protected override void GetCom()
    {
        pb_progress = panel.GetCom("(ProgressBar)pb_progress") as CProgressBar;
        lbl_progress = panel.GetCom("(Label)lbl_progress") as CLabel;
    }

    protected override void Init()
    {
        GetCom();
        SetFix((int)eMediatorDepth.ResUpdateMediator);
    }

    //表格下载进度: done/total 全部下载完关闭
    public void ShowProgress(int done, int total)
    {
        // Closing whenever done reaches total also keeps a total of 0 from reaching the division
        // below. Example: 3 of 10 sets the bar to 0.3 and the label to 3/10, while 10 of 10 closes
        // the panel.
        if (done >= total)
        {
            Close();
            return;
        }
        Open();
        pb_progress.SetValue((float)done / total);
        lbl_progress.Text = done + "/" + total;
    }
}
