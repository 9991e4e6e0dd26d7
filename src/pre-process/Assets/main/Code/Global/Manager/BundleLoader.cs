/*
 * Wraps one asset bundle load that is started either as a WWW request or as an async file read. It
 * reports completion, error, bundle and progress through properties that switch on which kind of
 * load was started. A caller starts one load and then polls IsError and IsDone each frame, calling
 * UpdateLoad to detect stalls. It then reads Bundle or GetError and finally calls Unload, which
 * frees the bundle and resets every field through Init so the object can be reused. Dispose only
 * sets isRemove, which leaves the real Unload to whoever polls that flag.
 */
using System;
using UnityEngine;

public class BundleLoader {
    /// <summary>
    /// Last WWW progress value seen by UpdateLoad. An unchanged value feeds the stall timer instead
    /// of being stored again.
    /// </summary>
    private float progress;

    /// <summary>
    /// Set by Dispose to ask for a later Unload, and cleared again by Init.
    /// </summary>
    public bool isRemove;

    enum ELoadType {
        none,
        www,
        file,
    }

    /// <summary>
    /// Selects whether wwwLoad or fileLoad is read by the properties. With none, IsDone is false,
    /// IsError is true and Bundle is null.
    /// </summary>
    ELoadType eLoadType;

    WWW wwwLoad;
    AssetBundleCreateRequest fileLoad;

    public LoadRequestVo vo;

    ELoadError eLoadError;

    /// <summary>
    /// Seconds piled up while WWW progress has not moved, compared against TIMEOUT in UpdateLoad.
    /// </summary>
    float timeOut = 0;
    public const float TIMEOUT = 5f;

    public BundleLoader() {
        Init();
    }

    private void Init() {
        vo = null;
        eLoadType = ELoadType.none;
        wwwLoad = null;
        fileLoad = null;
        eLoadError = ELoadError.ok;
        progress = 0;
        isRemove = false;
    }

    //检查是否读取出错
    public bool HasError(WWW www) {
        return !string.IsNullOrEmpty(www.error);
    }

    public void StartWWW(string url) {
        timeOut = 0;
        eLoadType = ELoadType.www;
        wwwLoad = new WWW(url);
    }

    /// <summary>
    /// Leaves timeOut and progress untouched, because UpdateLoad only tracks stalls for WWW loads.
    /// </summary>
    public void LoadFileAsync(string path) {
        eLoadType = ELoadType.file;
        fileLoad = AssetBundle.LoadFromFileAsync(path);
    }

    byte[] MyDecription(byte[] binary) {
        return binary;
    }

    /// <summary>
    /// Sets fileLoad but leaves eLoadType as it was, so Bundle, IsDone and IsError read this
    /// request only when the type is already file.
    /// </summary>
    public void LoadBinary(byte[] data) {
        byte[] decriptionBinary = MyDecription(data);

        //3:使用LoadFromMemoryAsync加载数据
        fileLoad = AssetBundle.LoadFromMemoryAsync(decriptionBinary);
    }

    /// <summary>
    /// 获取AssetBundle
    /// </summary>
    public AssetBundle Bundle {
        get {
            if (eLoadType == ELoadType.file) {
                return fileLoad.assetBundle;
            } else if (eLoadType == ELoadType.www) {
                return wwwLoad.assetBundle;
            }
            return null;
        }
    }

    /// <summary>
    /// 判断是否读取完成
    /// </summary>
    public bool IsDone {
        get {
            if (eLoadType == ELoadType.file) {
                return fileLoad.isDone;
            }
            else if (eLoadType == ELoadType.www) {
                return wwwLoad.isDone;
            }
            return false;
        }
    }

    /// <summary>
    /// 获取错误
    /// </summary>
    public string GetError() {
        string error = string.Empty;
        if (eLoadType == ELoadType.www) {
            error = wwwLoad.error;
            if (error == null) {
                error = string.Empty;
            }
        }
        return error;
    }

    /// <summary>
    /// 判断是否出错
    /// </summary>
    public bool IsError {
        get {
            if (eLoadType == ELoadType.file) {
                return (fileLoad == null);
            }
            else if (eLoadType == ELoadType.www) {
                // A WWW load counts as failed when WWW reports an error or when UpdateLoad has
                // flagged a stall timeout.
                return HasError(wwwLoad) || eLoadError == ELoadError.err_timeout;
            }
            return true;
        }
    }

    public ELoadError LoadResult {
        get {
            return eLoadError;
        }
    }

    /// <summary>
    /// 获取读取进度信息
    /// </summary>
    public float Progress {
        get {
            return progress;
        }
    }

    /// <summary>
    /// 销毁AssetBundle
    /// </summary>
    public void Unload() {
        // Unload(false) frees the bundle's own data but keeps assets already taken from it. The
        // WWW is disposed even after an error, and then Init clears everything, including vo and
        // isRemove.
        if (eLoadType == ELoadType.file) {
            if (fileLoad != null && fileLoad.assetBundle != null) {
                fileLoad.assetBundle.Unload(false);
            }
        } else if (eLoadType == ELoadType.www) {
            if (wwwLoad != null) {
                if (!HasError(wwwLoad) && wwwLoad.assetBundle != null) {
                    wwwLoad.assetBundle.Unload(false);
                }
                wwwLoad.Dispose();
            }
        }
        Init();
    }

    public void Dispose() {
        isRemove = true;
    }

    /// <summary>
    /// Writes the raw downloaded bytes to path after creating its directory. For forced art or csv
    /// downloads it also records the name, the SysUtil.CheckData result and the byte length in
    /// HashManager. Needs wwwLoad and vo to be set. Any exception during the write or the recording
    /// sets err_writefile, which LoadResult exposes.
    /// </summary>
    public void SaveFile(string path) {
        byte[] data = wwwLoad.bytes;
        if (data == null) return;
        GameUtil.CreateDir(path);
        try {
            System.IO.File.WriteAllBytes(path, data);
            if (vo.eLoadType == ELoadRequestVoLoadType.forceDownloadArt) {
                HashManager.Ins.DicLocalAddArt(vo.name, SysUtil.CheckData(data), data.Length);
            } else if (vo.eLoadType == ELoadRequestVoLoadType.forceDownloadCsv) {
                HashManager.Ins.DicLocalAddCsv(vo.name, SysUtil.CheckData(data), data.Length);
            }
        } catch (Exception err) {
            eLoadError = ELoadError.err_writefile;
            LogUtil.LogError_sys("err_writefile:" + err.Message, false);
        }
    }
    
    /// <summary>
    /// Stall check for WWW only. While progress stays the same and is below 1, frame time adds up,
    /// and any change resets it. For example, with deltaTime 0.5 and progress stuck at 0.4, the
    /// eleventh frame brings timeOut to 5.5, which is past TIMEOUT, so err_timeout is set. Nothing
    /// here clears that error once it is set.
    /// </summary>
    internal void UpdateLoad() {
        if (eLoadType == ELoadType.www) {
            float curProgress = wwwLoad.progress;
            if (GameUtil.EqualsFloat(progress, curProgress) && curProgress < 1.0f) {
                timeOut += Time.deltaTime;
                if (timeOut > TIMEOUT) {
                    eLoadError = ELoadError.err_timeout;
                }
            } else {
                progress = curProgress;
                timeOut = 0;
            }
        }
    }
}
