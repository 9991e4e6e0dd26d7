/*
 * Platform and file-hash helpers.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 系统 平台相关
/// </summary>
public class SysUtil
{
    /// <summary>
    /// 平台目录名 资源地址和持久化目录的一段
    /// </summary>
    public static string platform
    {
        get
        {
            // The macOS editor maps to ios, so editor runs on a Mac use the iOS folders; every
            // other platform, including the Windows editor, maps to windows.
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXEditor:
                    return "ios";
                default:
                    return "windows";
            }
        }
    }

    public static bool isIos
    {
        get
        {
            // Unlike platform, this is false in the macOS editor.
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }

    /// <summary>
    /// 文件校验值(md5 小写十六进制)
    /// </summary>
    public static string CheckData(byte[] data)
    {
        if (data == null)
        {
            data = new byte[0];
        }
        byte[] hash;
        using (MD5 md5 = MD5.Create())
        {
            hash = md5.ComputeHash(data);
        }
        // Two hex characters per byte, so the 16-byte MD5 gives 32 characters; null data hashes
        // the same as empty data.
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
