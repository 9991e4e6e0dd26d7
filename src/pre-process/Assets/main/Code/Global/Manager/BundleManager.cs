/*
 * Runs a fixed pool of BundleLoader units that work through queued load requests. Each request
 * picks a persistent file, streaming assets or a remote URL by its request type. Callers queue
 * work through the public Load and ForceUpdate methods, which merge a repeated name of the same
 * type into one request. Init must run first to set paths and build the pool, and InitUrl must run
 * before any remote load. Each Update moves every loader one step: idle ones take a request,
 * finished ones save or hand on the first asset, and failed ones are dropped, retried or raised to
 * a popup that pauses all loading until Retry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源管理
/// </summary>
public class BundleManager {

    public static readonly BundleManager Ins = new BundleManager();

    static readonly string appPersistent = Application.persistentDataPath + "/";
    static readonly string appStream = Application.streamingAssetsPath + "/";

    /// <summary>
    /// Writable root where downloads are saved and where local copies are looked for first, set per
    /// platform by InitLocal.
    /// </summary>
    public string pathPersistent;
    /// <summary>
    /// File-system path to the streamed bundles, used for file loads and for LoadFromFile.
    /// </summary>
    static string pathStream;
    static string pathStreamWWW;

    public string urlCsv;
    public string urlArt;

    /// <summary>
    /// Requests waiting for a loader. Dequeue takes from listRetry before listLoad and from the end
    /// of each list, so the most recently added request starts first.
    /// </summary>
    List<LoadRequestVo> listLoad = new List<LoadRequestVo>();
    List<LoadRequestVo> listRetry = new List<LoadRequestVo>();

    /// <summary>
    /// Empty until Init, so Update does nothing before then.
    /// </summary>
    BundleLoader[] arrLoader = new BundleLoader[0];

    /// <summary>
    /// Number of automatic requeues a must-load request gets before ProcessError escalates.
    /// </summary>
    public const int MAX_NUM_RETRY = 1;
    /// <summary>
    /// Pool size, and also the busy-loader cap that Dequeue checks.
    /// </summary>
    public const int MAX_NUM_UNIT = 8;

    /// <summary>
    /// While true, Update polls no loader at all, so even flagged loaders wait to be unloaded. Set
    /// by ProcessError and cleared by Retry.
    /// </summary>
    public bool isPause;

    public void Update() {
        if (!isPause) {
            foreach (var loader in arrLoader) {
                UpdateLoadUnit(loader);
            }
        }
    }

    public void Init() {
        InitLocal();
        arrLoader = new BundleLoader[MAX_NUM_UNIT];
        for (int i = 0; i < MAX_NUM_UNIT; i++) {
            arrLoader[i] = new BundleLoader();
        }
    }

    /// <summary>
    /// Platforms with no case leave all three paths unchanged, so pathStream and pathStreamWWW stay
    /// null on a first run. On Android, pathStream points into the package through dataPath plus
    /// "!assets/", while WWW uses streamingAssetsPath.
    /// </summary>
    public void InitLocal() {
        switch (Application.platform) {
            case RuntimePlatform.WindowsEditor:
                // Game.Ins.isPersistent chooses between two folders next to the data directory,
                // each split by SysUtil.platform.
                if (Game.Ins.isPersistent) {
                    pathPersistent = Application.dataPath + "/../persistent/" + SysUtil.platform + "/";
                } else {
                    pathPersistent = Application.dataPath + "/../$file$/" + SysUtil.platform + "/";
                }
                pathStream = appStream;
                pathStreamWWW = "file://" + pathStream;
                break;

            case RuntimePlatform.WindowsPlayer:
                if (Game.Ins.isPersistent) {
                    pathPersistent = Application.dataPath + "/../persistent/" + SysUtil.platform + "/";
                } else {
                    pathPersistent = Application.dataPath + "/../$file$/" + SysUtil.platform + "/";
                }
                pathStream = appStream;
                pathStreamWWW = "file://" + pathStream;
                break;

            case RuntimePlatform.OSXEditor:
                pathPersistent = Application.dataPath + "/../persistent/";
                pathStream = appStream;
                pathStreamWWW = pathStream;
                break;

            case RuntimePlatform.Android:
                pathPersistent = appPersistent;
                pathStream = Application.dataPath + "!assets/";
                pathStreamWWW = appStream;
                break;

            case RuntimePlatform.IPhonePlayer:
                pathPersistent = appPersistent;
                pathStream = appStream;
                pathStreamWWW = "file://" + Application.dataPath + "/Raw/";
                break;
        }
    }

    /// <summary>
    /// Builds both remote roots from the app info. The base is resUrl, then the platform, then the
    /// channel path; csv adds cfg plus resVersion, and art adds art plus assetUrl, which defaults
    /// to 1. For example, resUrl "R/", platform "P", an empty channel path, version 3 and an empty
    /// assetUrl give urlCsv "R/P/cfg3/" and urlArt "R/P/art1/".
    /// </summary>
    public void InitUrl() {
        string url = StartData.Ins.appInfoMessageVo.resUrl + SysUtil.platform;
        string assetUrl = StartData.Ins.appInfoMessageVo.assetUrl;
        if (string.IsNullOrEmpty(assetUrl)) {
            assetUrl = "1";
        }
        int version = StartData.Ins.appInfoMessageVo.resVersion;
        url += Singleton<VestMgr>.Ins.GetPathChannel();
        urlCsv = url + "/cfg" + version + "/";
        urlArt = url + "/art" + assetUrl + "/";
        LogUtil.Log_landetor("urlCsv:" + urlCsv +"  urlArt:"+ urlArt);
    }

    /// <summary>
    /// Counts loaders holding a request, including flagged ones not yet unloaded.
    /// </summary>
    int GetLoadingNum() {
        int num = 0;
        foreach (var loader in arrLoader) {
            if (loader.vo != null) {
                num++;
            }
        }
        return num;
    }

    public void LoadStreamLoad(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.streamLoad);
    }

    public void LoadStream(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.stream);
    }

    /// <summary>
    /// 强制更新,必须存在本地持久化目录中   读取配置文件  配置文件一定读取成功
    /// </summary>
    public void LoadConfig(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.localLoad, true);
    }

    /// <summary>
    /// 优先在本地目录读取   如果是本地的也有可能读取不到   例如   术法logo   如果读取失败显示状态  不需要下载
    /// </summary>
    public void LoadTexture(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.localLoad);
    }

    /// <summary>
    /// 强制更新   必须成功下载
    /// </summary>
    public void ForceUpdateCsv(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.forceDownloadCsv, true);
    }

    public void ForceUpdateAndLoadCsv(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.forceDownloadCsvLoad, true);
    }

    /// <summary>
    /// 强制更新   必须成功下载
    /// </summary>
    public void ForceUpdateArt(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.forceDownloadArt, true);
    }

    public void ForceUpdateArtLoad(string name, LoadDelegate loadDelegate) {
        LoadAssert(name, loadDelegate, ELoadRequestVoLoadType.forceDownloadArtLoad, true);
    }

    /// <summary>
    /// GetLoadRequest finds the first request with this name, whether queued, retrying or running.
    /// If that request has the same type, it only gains the extra delegate, so every caller is
    /// called back when the one load ends. Otherwise a second, separate request is queued.
    /// </summary>
    void LoadAssert(string name, LoadDelegate loadDelegate, ELoadRequestVoLoadType eLoadType, bool isMust = false) {
        var vo = GetLoadRequest(name);
        if (vo != null && eLoadType == vo.eLoadType) {
            LogUtil.Log_landetor("LoadAssert 重复加载请求: " + name);
            vo.loadDelegate += loadDelegate;
            return;
        }
        vo = new LoadRequestVo();
        vo.isMust = isMust;
        vo.eLoadType = eLoadType;
        vo.Init(name, loadDelegate);
        listLoad.Add(vo);
    }

    /// <summary>
    /// Only flags the loaders; the next unpaused Update does the unloads. Queued and retry requests
    /// are dropped without calling their delegates.
    /// </summary>
    public void ReleaseAll(bool force) {
        foreach (var loader in arrLoader) {
            DisposeLoader(loader);
        }
        listLoad.Clear();
        listRetry.Clear();
        Free();
    }

    /// <summary>
    /// Returns null when every loader is busy or no request waits. Both loops walk from the end and
    /// return the first entry they take, and null entries in listRetry are passed over.
    /// </summary>
    LoadRequestVo Dequeue() {
        int loading = GetLoadingNum();
        if (loading >= MAX_NUM_UNIT) {
            return null;
        }
        LoadRequestVo vo;
        for (int i = listRetry.Count - 1; i >= 0; --i) {
            vo = listRetry[i];
            if (vo != null) {
                listRetry.RemoveAt(i);
                return vo;
            }
        }
        for (int i = listLoad.Count - 1; i >= 0; --i) {
            vo = listLoad[i];
            listLoad.RemoveAt(i);
            return vo;
        }
        return null;
    }

    /// <summary>
    /// Searches the retry list, then the queue, then the loaders. Loaders flagged isRemove are
    /// ignored, so a name that just finished can be requested again.
    /// </summary>
    LoadRequestVo GetLoadRequest(string name) {
        foreach (var vo in listRetry) {
            if (vo.name == name) {
                return vo;
            }
        }
        foreach (var vo in listLoad) {
            if (vo.name == name) {
                return vo;
            }
        }
        foreach (var loader in arrLoader) {
            if (loader.vo != null && !loader.isRemove && loader.vo.name == name) {
                return loader.vo;
            }
        }
        return null;
    }

    /// <summary>
    /// One step per frame for each loader. A flagged loader is unloaded, which clears its vo. An
    /// idle loader takes a request and starts it. A busy loader is checked for error before done,
    /// so a WWW that finished with an error goes to ProcessError; otherwise the stall timer moves
    /// on. A loader freed this frame picks up new work only on the next Update.
    /// </summary>
    void UpdateLoadUnit(BundleLoader loader) {
        if (loader.isRemove) {
            loader.Unload();
            return;
        }
        if (loader.vo == null) {
            loader.vo = Dequeue();
            if (loader.vo == null) {
                return;
            }
            StartLoader(loader);
        } else if (loader.IsError) {
            ProcessError(loader);
        } else if (loader.IsDone) {
            ProcessDone(loader);
        } else {
            loader.UpdateLoad();
        }
    }

    /// <summary>
    /// Every request type needs a case here. A type with no case leaves the loader holding vo with
    /// eLoadType none, which IsError reports as a failure on the next step.
    /// </summary>
    void StartLoader(BundleLoader loader) {
        string path;
        switch (loader.vo.eLoadType) {
            // Prefers the persistent copy and falls back to the streamed path, reading either one
            // as a file.
            case ELoadRequestVoLoadType.localLoad: {
                    path = GetPathPersistent(loader.vo.name);
                    if (!File.Exists(path)) {
                        path = GetStreamPath(loader.vo.name);
                        loader.LoadFileAsync(path);
                    } else {
                        loader.LoadFileAsync(path);
                    }
                }
                break;
            case ELoadRequestVoLoadType.forceDownloadCsv:
            case ELoadRequestVoLoadType.forceDownloadCsvLoad:
                StartLoaderDownloadCsv(loader);
                break;
            case ELoadRequestVoLoadType.forceDownloadArt:
            case ELoadRequestVoLoadType.forceDownloadArtLoad:
                StartLoaderDownloadArt(loader);
                break;
            case ELoadRequestVoLoadType.stream:
            case ELoadRequestVoLoadType.streamLoad:
                StartLoaderLoadStream(loader);
                break;
            // Loads the persistent copy through WWW only when it exists and HashManager reports no
            // newer art. Otherwise it downloads from urlArt.
            case ELoadRequestVoLoadType.updateLoad:
                path = GetPathPersistent(loader.vo.name);
                if (File.Exists(path) && !HashManager.Ins.HasNewArt(loader.vo.name)) {
                    StartLoaderLoadPersistent(loader);
                } else {
                    StartLoaderDownloadArt(loader);
                }
                break;
            // Same check as updateLoad, but a current local copy finishes at once with a null
            // asset and nothing is loaded.
            case ELoadRequestVoLoadType.update:
                path = GetPathPersistent(loader.vo.name);
                if (File.Exists(path) && !HashManager.Ins.HasNewArt(loader.vo.name)) {
                    NullLoadDelegate(loader);
                } else {
                    StartLoaderDownloadArt(loader);
                }
                break;
        }
    }

    void StartLoaderLoadPersistent(BundleLoader loader) {
        loader.StartWWW(pathPersistent + loader.vo.name + ".ab");
    }

    void StartLoaderLoadStream(BundleLoader loader) {
        loader.StartWWW(pathStreamWWW + loader.vo.name + ".ab");
    }

    void StartLoaderDownloadCsv(BundleLoader loader) {
        loader.StartWWW(urlCsv + loader.vo.name + ".ab");
    }

    void StartLoaderDownloadArt(BundleLoader loader) {
        loader.StartWWW(urlArt + loader.vo.name + ".ab");
    }

    /// <summary>
    /// A null bundle counts as a failure. Save types write the bytes to the persistent path before
    /// any callback. Load types then pass the first asset, other types pass null, and a request
    /// with no delegate is just flagged for removal.
    /// </summary>
    void ProcessDone(BundleLoader loader) {
        AssetBundle bundle = loader.Bundle;
        if (bundle != null) {
            if (IsNeedSave(loader.vo.eLoadType)) {
                loader.SaveFile(GetPathPersistent(loader.vo.name));
            }
            if (loader.vo.loadDelegate != null) {
                if (IsNeedLoad(loader.vo.eLoadType)) {
                    AssetLoadDelegate(loader);
                } else {
                    NullLoadDelegate(loader);
                }
            } else {
                DisposeLoader(loader);
            }
        } else {
            ProcessError(loader);    //卸载
        }
    }

    /// <summary>
    /// The stream types save as well, so a bundle read from streaming assets is copied into the
    /// persistent folder.
    /// </summary>
    bool IsNeedSave(ELoadRequestVoLoadType eLoadType) {
        if (eLoadType == ELoadRequestVoLoadType.forceDownloadCsv || eLoadType == ELoadRequestVoLoadType.forceDownloadArt
            || eLoadType == ELoadRequestVoLoadType.stream || eLoadType == ELoadRequestVoLoadType.streamLoad) {
            return true;
        }
        return false;
    }

    void DisposeLoader(BundleLoader loader) {
        loader.Dispose();
    }

    /// <summary>
    /// forceDownloadCsv, forceDownloadArt, stream and update end with a null asset even when the
    /// bundle loaded.
    /// </summary>
    bool IsNeedLoad(ELoadRequestVoLoadType eLoadType) {
        if (eLoadType == ELoadRequestVoLoadType.localLoad || eLoadType == ELoadRequestVoLoadType.forceDownloadCsvLoad || eLoadType == ELoadRequestVoLoadType.forceDownloadArtLoad
            || eLoadType == ELoadRequestVoLoadType.streamLoad || eLoadType == ELoadRequestVoLoadType.updateLoad) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// An optional request ends at once with a null asset. A must request is requeued while its
    /// incremented retryNum is at most MAX_NUM_RETRY, so with 1 the first failure requeues and the
    /// second goes on. After that, the Load variants end with null. The other types reset retryNum,
    /// requeue, pause all loading and show a popup whose button calls Retry.
    /// </summary>
    void ProcessError(BundleLoader loader) {
        LoadRequestVo vo = loader.vo;
        if (!vo.isMust) {
            LogUtil.Log_landetor("加载失败  非必须文件直接放弃下载" + vo.name);
            NullLoadDelegate(loader);
        } else if (++vo.retryNum <= MAX_NUM_RETRY) {
            listRetry.Add(vo);
            DisposeLoader(loader);
        } else if (vo.eLoadType == ELoadRequestVoLoadType.forceDownloadArtLoad || vo.eLoadType == ELoadRequestVoLoadType.forceDownloadCsvLoad) {
            NullLoadDelegate(loader);
        } else {
            vo.retryNum = 0;
            listRetry.Add(vo);
            isPause = true;
            MediatorManager.Ins.OpenSysPopUpMediatorOne(vo.name + Singleton<Language>.Ins.downLoadFail + "\n" + loader.GetError(), Retry, Singleton<Language>.Ins.retry);
            DisposeLoader(loader);
            //更新资源失败回滚
            HashManager.Ins.ErrorUpdateLocalHash(vo.eLoadType);
        }
    }

    /// <summary>
    /// Synchronous load that checks the persistent copy first and then the streamed path. Returns
    /// only the first asset, so the bundle must hold at least one. The bundle is scheduled for
    /// Unload(false) through a zero-delay one-shot timer, and TimerCallbackUnload reads it from
    /// index 1 of its argument array.
    /// </summary>
    UnityEngine.Object LoadFromFileObject(string name) {
        string path = GetPathPersistent(name);
        if (!File.Exists(path)) {
            path = GetStreamPath(name);
        }
        AssetBundle bundle = AssetBundle.LoadFromFile(path);
        if (bundle == null) {
            return null;
        }
        UnityEngine.Object[] objs = bundle.LoadAllAssets();
        UnityEngine.Object obj = objs[0];
        TimerMgr.Ins.AddTimer(TimerCallbackUnload, 0, TimerMgr.eTaskType.OneTime, 0, 0, bundle);
        return obj;
    }

    void TimerCallbackUnload(object[] args) {
        AssetBundle bundle = args[1] as AssetBundle;
        bundle.Unload(false);
    }

    /// <summary>
    /// Yields null when the first asset is not a T, as well as when the bundle cannot be opened.
    /// </summary>
    internal T LoadFromFile<T>(string name) where T : UnityEngine.Object {
        return LoadFromFileObject(name) as T;
    }

    public GameObject LoadFromFileGameObject(string name) {
        return LoadFromFileObject(name) as GameObject;
    }

    string GetStreamPath(string name) {
        return pathStream + name + ".ab";
    }

    string GetPathPersistent(string name) {
        return pathPersistent + name + ".ab";
    }

    /// <summary>
    /// Passes only the first asset of the bundle, so the bundle must hold at least one. Dispose
    /// afterwards just flags the loader.
    /// </summary>
    void AssetLoadDelegate(BundleLoader loader) {
        if (loader.vo.loadDelegate != null) {
            UnityEngine.Object[] objs = loader.Bundle.LoadAllAssets();
            loader.vo.loadDelegate(loader.vo.name, objs[0]);
        }
        DisposeLoader(loader);
    }

    /// <summary>
    /// vo is captured before DisposeLoader. Because Dispose only flags the loader, the delegate
    /// still runs, with null, on the same frame.
    /// </summary>
    void NullLoadDelegate(BundleLoader loader) {
        LoadRequestVo vo = loader.vo;
        DisposeLoader(loader);
        if (vo.loadDelegate != null) {
            vo.loadDelegate(vo.name, null);
        }
    }

    /// <summary>
    /// Popup callback. Unpausing lets Update start the requeued request again with a fresh retry
    /// count.
    /// </summary>
    void Retry() {
        isPause = false;
    }

    /// <summary>
    /// Collects, waits for finalizers, then collects again, so objects released by finalizers are
    /// also reclaimed.
    /// </summary>
    public void GC() {
        Free();
        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        System.GC.Collect();
    }

    /// <summary>
    /// Resets BaseMediator.count and asks Unity to unload assets nothing references any more.
    /// </summary>
    public void Free() {
        BaseMediator.count = 0;
        Resources.UnloadUnusedAssets();
    }
}
