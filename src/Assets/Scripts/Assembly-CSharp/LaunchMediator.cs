/*
 * Shows the launch panel and runs a timed state machine in Update. In the In state curLifeTime
 * counts up. Once it reaches IN_TIME, version and memory-pool data are initialised and the code
 * branches on HasInstall. If an install is present, ProcessComplete runs and the state becomes
 * Out; otherwise the state becomes None and an install starts. Out counts curLifeTime down to zero
 * and then closes the panel. ProcessComplete loads a background texture; its callback stores the
 * texture in the memory pool, opens the start screen and closes this panel, and InstallComplete
 * enters that same path.
 */
using UnityEngine;

public class LaunchMediator : BaseMediator
{
	private CTexture texBg;
	private CGameObject go_black;
	private CGameObject go_white;

	private enum EStateType
	{
		None = 0,
		In = 1,
		Out = 2
	}

	private EStateType eStateType;
	/// <summary>
	/// Starts at 1 rather than 0, so with IN_TIME of 2 the In phase lasts one second of accumulated
	/// deltaTime.
	/// </summary>
	private float curLifeTime = 1.0f;
	private const float IN_TIME = 2f;
	private const float OUT_TIME = 1f;

	public override void LoadWin ()
	{
		GameObject prefab = LoadManager.Ins.LoadResourcesGoIns("prefab/panel_launch");
		LoadWinComplete(prefab);
	}

	protected override void GetCom()
	{
	}

	protected override void Init ()
	{
		GetCom();
		SetFix(1);
		eStateType = EStateType.In;
		if (SysUtil.isIos) {
			if (go_black != null) {
				go_white.SetActive(true);
			}
		}else {
			if (go_black != null) {
				go_black.SetActive(true);
			}
		}
	}

	public override void Update(float deltaTime)
	{
		if (eStateType == EStateType.In) {
			curLifeTime += deltaTime;
			float a;
			if (curLifeTime < IN_TIME) {
				a = curLifeTime / 2f;
			}else {
				a = 1f;
				//初始化ver文件 客户端 游戏资源版本文件
				HashManager.Ins.InitVer();

				//初始化客户端内存池数据
				Singleton<MemPoolManager>.Ins.InitDefault();
				if (HashManager.Ins.HasInstall()) {
					ProcessComplete();
					eStateType = EStateType.Out;
					curLifeTime = OUT_TIME;
				}else {
					eStateType = EStateType.None;
					HashManager.Ins.Install();
				}
			}
		}else if (eStateType == EStateType.Out) {
			curLifeTime -= deltaTime;
			float b;
			if (curLifeTime > 0f) {
				b = curLifeTime / 2f;
			}else {
				b = 0f;
				eStateType = EStateType.None;
				Close();
			}
		}
	}

	private void ProcessComplete()
	{
		HashManager.Ins.InitVer();
		BundleManager.Ins.LoadTexture(PathUtil.GetTextureRelativePath("vest/start"),LoadDelegateTexture);
	}

	private void LoadDelegateTexture(string interim,Object asset)
	{
		if (asset != null) {
			Singleton<MemPoolManager>.Ins.textureBg = asset as Texture;
		}
		Game.Ins.OpenStart();
		Close();
	}

	internal void InstallComplete()
	{
		ProcessComplete();
	}
}
