/// <summary>
/// 资源更新界面(注册在MvcManager 层次eMediatorDepth.ResUpdateMediator)
/// 代码里没有打开它的地方: 表格更新由HashManager在启动界面下载 进度显示在ProgressMediator
/// </summary>
public class ResUpdateMediator : BaseMediator
{
    public override void LoadWin()
    {
        LoadWinPrefab("panel/system/panel_res_update");
    }

    protected override void Init()
    {
        SetFix(153);
    }
}
