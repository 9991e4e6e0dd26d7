using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 资源版本(hash)管理
/// 本地版本文件在持久化目录(BundleManager.pathPersistent)下 远程版本文件在表格/美术资源地址(BundleManager.urlCsv/urlArt)下
/// 版本文件每行一个文件: 相对路径(与BundleManager加载用的名字相同),hash(SysUtil.CheckData),大小
/// </summary>
public class HashManager
{
    /// <summary>
    /// The single shared instance used by every caller.
    /// </summary>
    public static readonly HashManager Ins = new HashManager();

    public const string VER_CSV = "ver_csv.txt";
    public const string VER_ART = "ver_art.txt";

    private Dictionary<string, FileHashVo> dicLocalCsv = new Dictionary<string, FileHashVo>();
    private Dictionary<string, FileHashVo> dicLocalArt = new Dictionary<string, FileHashVo>();
    private Dictionary<string, FileHashVo> dicRemoteArt = new Dictionary<string, FileHashVo>();

    //本次要更新的表格
    private FileListVo updateCsvList = new FileListVo();
    /// <summary>
    /// Number of table downloads still outstanding in the current round; each LoadDelegateCsv call
    /// lowers it by one.
    /// </summary>
    private int updateCsvLeft;

    /// <summary>
    /// 读取本地版本文件
    /// </summary>
    public void InitVer()
    {
        dicLocalCsv = ReadLocal(VER_CSV);
        dicLocalArt = ReadLocal(VER_ART);
    }

    /// <summary>
    /// 是否已安装(首次启动后写入本地版本文件)
    /// </summary>
    public bool HasInstall()
    {
        // Both version files must exist for the game to count as installed.
        return File.Exists(GetLocalPath(VER_CSV)) && File.Exists(GetLocalPath(VER_ART));
    }

    /// <summary>
    /// 首次启动: 建立持久化目录和本地版本文件 包内资源(StreamingAssets)在没有更新时直接读取
    /// </summary>
    public void Install()
    {
        // If InitVer found no files these dictionaries are empty, and empty version files are
        // written; their existence alone is what HasInstall checks.
        SaveLocal(VER_CSV, dicLocalCsv);
        SaveLocal(VER_ART, dicLocalArt);
        LogUtil.Log_landetor("Install " + BundleManager.Ins.pathPersistent);
        MediatorManager.Ins.GetBaseMediator<LaunchMediator>().InstallComplete();
    }

    /// <summary>
    /// 对比远程表格版本 下载有变化的表格 完成后初始化字体图集(之后加载表格)
    /// </summary>
    public void CheckCsvVersion()
    {
        Game.Ins.StartCoroutine(CheckVersion());
    }

    private IEnumerator CheckVersion()
    {
        string textArt = null;
        WWW wwwArt = new WWW(BundleManager.Ins.urlArt + VER_ART);
        // Polls once per frame until the request finishes.
        while (!wwwArt.isDone)
        {
            yield return null;
        }
        // On a fetch error textArt stays null and the remote art records become empty, so
        // HasNewArt then answers false for every name.
        if (string.IsNullOrEmpty(wwwArt.error))
        {
            textArt = GetText(wwwArt.bytes);
        }
        else
        {
            LogUtil.Log_landetor("CheckVersion art: " + wwwArt.error);
        }
        wwwArt.Dispose();
        dicRemoteArt = textArt == null ? new Dictionary<string, FileHashVo>() : Parse(textArt);

        string textCsv = null;
        // The table list is only requested after the art list has finished, not in parallel.
        WWW wwwCsv = new WWW(BundleManager.Ins.urlCsv + VER_CSV);
        while (!wwwCsv.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(wwwCsv.error))
        {
            textCsv = GetText(wwwCsv.bytes);
        }
        else
        {
            LogUtil.Log_landetor("CheckVersion csv: " + wwwCsv.error);
        }
        wwwCsv.Dispose();

        updateCsvList = new FileListVo();
        if (textCsv != null)
        {
            // Without remote text GetChanged is not run, so no table is marked for update.
            updateCsvList.list = GetChanged(Parse(textCsv), dicLocalCsv);
        }
        updateCsvLeft = updateCsvList.list.Count;
        LogUtil.Log_landetor("CheckVersion csv update " + updateCsvLeft);
        if (updateCsvLeft == 0)
        {
            // With nothing to update the progress view is never shown and fonts and atlases are
            // set up right away.
            Singleton<MemPoolManager>.Ins.InitFontAndAtlas();
            yield break;
        }
        MediatorManager.Ins.GetBaseMediator<ResUpdateMediator>().ShowProgress(0, updateCsvList.list.Count);
        foreach (string name in updateCsvList.list)
        {
            // Every download is requested at once; the shared counter, not the order of
            // completion, decides when the round is over.
            BundleManager.Ins.ForceUpdateCsv(name, LoadDelegateCsv);
        }
    }

    private void LoadDelegateCsv(string interim, UnityEngine.Object asset)
    {
        // For example with 4 tables, the first callback leaves 3 and shows 1 of 4; when the count
        // reaches 0 the table records are saved.
        updateCsvLeft--;
        MediatorManager.Ins.GetBaseMediator<ResUpdateMediator>().ShowProgress(updateCsvList.list.Count - updateCsvLeft, updateCsvList.list.Count);
        if (updateCsvLeft == 0)
        {
            // Records added through DicLocalAddCsv during the round are written to disk only here.
            SaveLocal(VER_CSV, dicLocalCsv);
            updateCsvList = new FileListVo();
            Singleton<MemPoolManager>.Ins.InitFontAndAtlas();
        }
    }

    /// <summary>
    /// 远程美术资源的hash和本地不同(或本地没有)
    /// </summary>
    public bool HasNewArt(string name)
    {
        FileHashVo remote;
        if (!dicRemoteArt.TryGetValue(name, out remote))
        {
            // A name missing from the remote list, including when that list failed to load, never
            // counts as new.
            return false;
        }
        FileHashVo local;
        if (!dicLocalArt.TryGetValue(name, out local))
        {
            // Listed remotely but not locally, so it counts as new.
            return true;
        }
        return !IsSame(local, remote);
    }

    /// <summary>
    /// 下载保存了美术资源
    /// </summary>
    public void DicLocalAddArt(string name, string hash, int size)
    {
        dicLocalArt[name] = NewVo(hash, size);
        // Saved on each call, so every finished art file is recorded on disk on its own.
        SaveLocal(VER_ART, dicLocalArt);
    }

    /// <summary>
    /// 下载保存了表格 全部表格更新完后写入版本文件
    /// </summary>
    public void DicLocalAddCsv(string name, string hash, int size)
    {
        dicLocalCsv[name] = NewVo(hash, size);
    }

    /// <summary>
    /// 更新失败 本地版本回到版本文件里的记录
    /// </summary>
    public void ErrorUpdateLocalHash(ELoadRequestVoLoadType eLoadType)
    {
        switch (eLoadType)
        {
            // Both forced table load types reload the table records from disk, dropping entries
            // added since the last save; any other type reloads the art records.
            case ELoadRequestVoLoadType.forceDownloadCsv:
            case ELoadRequestVoLoadType.forceDownloadCsvLoad:
                dicLocalCsv = ReadLocal(VER_CSV);
                break;
            default:
                dicLocalArt = ReadLocal(VER_ART);
                break;
        }
    }

    private static List<string> GetChanged(Dictionary<string, FileHashVo> dicRemote, Dictionary<string, FileHashVo> dicLocal)
    {
        List<string> list = new List<string>();
        foreach (KeyValuePair<string, FileHashVo> item in dicRemote)
        {
            FileHashVo local;
            // For example remote {a, b} against local {a same, b with another size} gives ["b"];
            // entries only present locally are left out and not removed.
            if (!dicLocal.TryGetValue(item.Key, out local) || !IsSame(local, item.Value))
            {
                list.Add(item.Key);
            }
        }
        return list;
    }

    private static bool IsSame(FileHashVo a, FileHashVo b)
    {
        // Sizes must match exactly, while hashes ignore case: "AB12" and "ab12" with size 2048 on
        // both sides count as the same.
        return a.size == b.size && string.Equals(a.hash, b.hash, StringComparison.OrdinalIgnoreCase);
    }

    private static FileHashVo NewVo(string hash, int size)
    {
        FileHashVo vo = new FileHashVo();
        vo.hash = hash;
        vo.size = size;
        return vo;
    }

    private static string GetText(byte[] bytes)
    {
        if (bytes == null)
        {
            // Null bytes give an empty string, which parses to no records, unlike a fetch error,
            // which leaves the text null.
            return string.Empty;
        }
        return Encoding.UTF8.GetString(bytes);
    }

    private static string GetLocalPath(string fileName)
    {
        return BundleManager.Ins.pathPersistent + fileName;
    }

    private static Dictionary<string, FileHashVo> ReadLocal(string fileName)
    {
        string path = GetLocalPath(fileName);
        if (!File.Exists(path))
        {
            // A missing file gives an empty record set rather than an error.
            return new Dictionary<string, FileHashVo>();
        }
        return Parse(File.ReadAllText(path, Encoding.UTF8));
    }

    private static void SaveLocal(string fileName, Dictionary<string, FileHashVo> dic)
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, FileHashVo> item in dic)
        {
            // Each record becomes a "name,hash,size" line, the same layout Parse reads back.
            sb.Append(item.Key).Append(',').Append(item.Value.hash).Append(',').Append(item.Value.size).Append('\n');
        }
        string path = GetLocalPath(fileName);
        try
        {
            GameUtil.CreateDir(path);
            // UTF-8 is written without a byte order mark.
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }
        catch (Exception e)
        {
            // Errors are logged and not thrown, so callers go on with the in-memory records even
            // when the file was not written.
            LogUtil.LogError_sys("HashManager save " + path + " : " + e.Message);
        }
    }

    /// <summary>
    /// 解析版本文件 每行: 名字,hash,大小 格式不对的行跳过
    /// </summary>
    private static Dictionary<string, FileHashVo> Parse(string text)
    {
        Dictionary<string, FileHashVo> dic = new Dictionary<string, FileHashVo>();
        string[] lines = text.Split('\n');
        foreach (string line in lines)
        {
            // For example "ui/a.ab,AB12,2048\r" is trimmed, which removes the \r, and split into
            // "ui/a.ab", "AB12" and "2048"; any fields after the third are ignored.
            string[] arr = line.Trim().Split(',');
            if (arr.Length < 3 || arr[0].Length == 0)
            {
                continue;
            }
            // With duplicate names the later line overwrites the earlier record.
            dic[arr[0].Trim()] = NewVo(arr[1].Trim(), GameUtil.IntParse(arr[2].Trim()));
        }
        return dic;
    }
}
