/// <summary>
/// 场景切换 主城/世界在main场景 战斗在battle场景
/// 通过MySceneAsyncManager异步加载(先进load过渡场景)
/// </summary>
public class MySceneManager
{
    public static readonly MySceneManager Ins = new MySceneManager();

    public const string SEQUENCE_MAIN = "main";
    public const string SEQUENCE_BATTLE = "battle";

    /// <summary>
    /// Starts as main, so asking for main before any change does nothing.
    /// </summary>
    private string curSequence = SEQUENCE_MAIN;

    /// <summary>
    /// 切换到指定场景 已在该场景时不切换
    /// </summary>
    public void ChangeSequence(string sceneName, MySceneAsyncManager.LoadSceneDelegate onSceneLoad = null)
    {
        if (string.IsNullOrEmpty(sceneName) || sceneName == curSequence)
        {
            return;
        }
        // Set before loading starts, so a repeat request for the same scene while it loads returns
        // early.
        curSequence = sceneName;
        LogUtil.Log_landetor("ChangeSequence " + sceneName);
        MySceneAsyncManager.Ins.LoadScene(sceneName, onSceneLoad);
    }

    /// <summary>
    /// 进入战场 战场地图数据加载完后切到战斗场景 战斗场景里铺上战场地表
    /// </summary>
    public void CheckChangeSequence(BattlefieldConfigVo vo)
    {
        if (vo == null)
        {
            return;
        }
        if (curSequence == SEQUENCE_BATTLE)
        {
            MapManager.Ins.CreateFightGround();
            return;
        }
        // The load callback may report progress more than once; the flag makes the ground be
        // created only on the first call at 1 or above. When already in battle, the ground is
        // built at once instead.
        bool isGround = false;
        ChangeSequence(SEQUENCE_BATTLE, progress =>
        {
            if (progress >= 1f && !isGround)
            {
                isGround = true;
                MapManager.Ins.CreateFightGround();
            }
        });
    }
}
