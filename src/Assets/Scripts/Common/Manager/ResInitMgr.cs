/*
 * Loads every config table named by the CSV filter as a bundle and counts completions down while
 * moving the progress bar. When the last table arrives it initialises battle data, starts the SDK
 * login and preloads leader textures. RestartToStart tears down the network, timers, bundles, the
 * battle view, the managers and the windows, then clears login and config data and reopens the
 * start screen.
 */
using UnityEngine;

using System.Collections.Generic;
using System.IO;

//资产初始化管理
public class ResInitMgr
{
	public static readonly ResInitMgr Ins = new ResInitMgr();

    /// <summary>
    /// Number of configs still pending. It is decremented once per successful load and reaching
    /// zero triggers the finishing steps.
    /// </summary>
    private int numConfig;//表格的数量
    /// <summary>
    /// Total config count, held as a float so the progress ratio divides in floating point instead
    /// of truncating to 0.
    /// </summary>
    private float numMax;
    private List<string> listLoaded;//已打包的表名
    public ResInitMgr()
	{
	
	}

    /// <summary>
    /// Every load is started at once and completions may arrive in any order. With an empty list no
    /// callback ever fires, so ProgressComplete is not reached from here.
    /// </summary>
    public void Init() { 
        listLoaded = CSVFilter.Ins.GetConfigList();
        numMax = numConfig = listLoaded.Count;
        MediatorManager.Ins.GetBaseMediator<ProgressMediator>().StartProgress(Singleton<Language>.Ins.PreloadWav);
        foreach (string s in listLoaded) {
            BundleManager.Ins.LoadConfig(PathUtil.GetConfigRelativePath(s), LoadCompletedBundle);
        }
    }

    /// <summary>
    /// A null asset logs and returns without decrementing, so the finishing branch runs only after
    /// every config has loaded. With 4 configs, the first load leaves numConfig at 3 and sets the
    /// bar to 1 - 3/4 = 0.25.
    /// </summary>
    private void LoadCompletedBundle(string interim, Object asset) {
        if (asset == null) {
            LogUtil.Log_sys("LoadCompletedBundle asset null " + numConfig+"  "+interim);
            return;
        }
        // Configs are stored under the bare file name, so "a/b/hero.txt" is stored as "hero".
        string fileShortName = Path.GetFileNameWithoutExtension(interim);
        ConfigManager.Ins.Add(fileShortName, asset.ToString());
        if (--numConfig == 0) {
            BattleMgr.Ins.Init();
            ChannelMgr.Ins.LoginSdk();
            Game.Ins.PreLoadLeaderTexture();
            MediatorManager.Ins.GetBaseMediator<ProgressMediator>().ProgressComplete();
        }
        else { 
            //提示
            MediatorManager.Ins.GetBaseMediator<ProgressMediator>().SetProgressBarValue(1 - numConfig / numMax);
        }
    }


    public void RestartToStart() {
        Reset();
        //登陆用户
        LoginData.Ins.Clear();
        ConfigManager.Ins.Reset();
        Game.Ins.OpenStart();
    }

    public void RestartToServer() {
        this.RestartToStart();
    }



    /// <summary>
    /// Teardown order is network first, then timers, then all bundles, then the battle field if one
    /// is open, then each manager, then the windows, and finally the game state.
    /// </summary>
    private void Reset() { 
        //网络断连
        LANDETOR.Net.SocketManager.Ins.socketGame.StopHeart();
        LANDETOR.Net.SocketManager.Ins.Dispose();
        TimerMgr.Ins.Clear();

        BundleManager.Ins.ReleaseAll(true);
        if (MediatorManager.Ins.isBattle) {
            MediatorManager.Ins.ExitBattleField(true);
        }

        ChannelMgr.Ins.Reset();
        GuideMgr.Ins.Reset();
        BattleMgr.Ins.Reset();
        Singleton<MapManager>.Ins.Reset();
        //界面

		MediatorManager.Ins.ResetAllWin ();
        Game.Ins.Reset();
    }

}
