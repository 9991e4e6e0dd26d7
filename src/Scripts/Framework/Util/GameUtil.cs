/*
 * Shared parsing, countdown formatting, string and byte joining, and directory creation. The parse
 * methods use TryParse, so bad text gives 0 instead of throwing. The countdown formatters clamp
 * negative seconds to 0 and build on one another: GetTimeStringFilterHourMin falls back to
 * GetTimeStringFilterHour, which falls back to GetTimeString, all zero-padding through TwoDigits.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

public class GameUtil
{
    /// <summary>
    /// Uses current-culture integer rules; null, empty, non-numeric or out-of-range text gives 0.
    /// </summary>
    public static int IntParse(string str)
    {
        int result = 0;
        int.TryParse(str, out result);
        return result;
    }

    /// <summary>
    /// 表格和协议里的小数 解析失败返回0
    /// </summary>
    public static float FloatParse(string str)
    {
        float result = 0f;
        // Invariant culture so "1.5" parses as 1.5 even where the system decimal separator is a
        // comma.
        float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        return result;
    }

    public static long LongParse(string str)
    {
        long result = 0;
        long.TryParse(str, out result);
        return result;
    }

    public static bool EqualsFloat(float a, float b)
    {
        // Absolute tolerance of 0.000001, independent of the values' size.
        return Math.Abs(a - b) < 0.000001f;
    }

    /// <summary>
    /// 倒计时 时:分:秒 (00:05:09)
    /// </summary>
    public static string GetTimeString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        // e.g. 3909 seconds gives 1 hour, 5 minutes and 9 seconds, shown as 01:05:09; hours do not
        // wrap at 24, so 90000 gives 25:00:00.
        int hour = seconds / 3600;
        int min = seconds % 3600 / 60;
        int sec = seconds % 60;
        return TwoDigits(hour) + ":" + TwoDigits(min) + ":" + TwoDigits(sec);
    }

    /// <summary>
    /// 倒计时 不足一小时省去小时 (05:09) 否则 时:分:秒
    /// </summary>
    public static string GetTimeStringFilterHour(int seconds)
    {
        if (seconds < 3600)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            // e.g. 309 seconds gives 05:09.
            return TwoDigits(seconds / 60) + ":" + TwoDigits(seconds % 60);
        }
        return GetTimeString(seconds);
    }

    /// <summary>
    /// 倒计时 不足一小时省去小时 不足一分钟只显示秒 (09)
    /// </summary>
    public static string GetTimeStringFilterHourMin(int seconds)
    {
        if (seconds < 60)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            // e.g. 9 seconds gives 09 with no colon.
            return TwoDigits(seconds);
        }
        return GetTimeStringFilterHour(seconds);
    }

    /// <summary>
    /// 倒计时 超过一天带天数 (2天 03:04:05)
    /// </summary>
    public static string GetTimeStringWithDay(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        // e.g. 183845 seconds is 2 days with 11045 left, shown as 2天 03:04:05.
        int day = seconds / 86400;
        if (day > 0)
        {
            return day + "天 " + GetTimeString(seconds % 86400);
        }
        return GetTimeString(seconds);
    }

    /// <summary>
    /// 中文倒计时 省去前面为0的单位 (3小时0分5秒 / 5秒)
    /// </summary>
    public static string GetTimeStringChinese(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int day = seconds / 86400;
        int hour = seconds % 86400 / 3600;
        int min = seconds % 3600 / 60;
        int sec = seconds % 60;
        StringBuilder sb = new StringBuilder();
        if (day > 0)
        {
            sb.Append(day).Append("天");
        }
        // Once a larger unit is printed, smaller ones print even when 0: 10805 seconds gives
        // 3小时0分5秒, while 5 gives 5秒.
        if (sb.Length > 0 || hour > 0)
        {
            sb.Append(hour).Append("小时");
        }
        if (sb.Length > 0 || min > 0)
        {
            sb.Append(min).Append("分");
        }
        sb.Append(sec).Append("秒");
        return sb.ToString();
    }

    /// <summary>
    /// 日期 2018-05-06 09:08
    /// </summary>
    public static string GetDateString(DateTime time)
    {
        return time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    private static string TwoDigits(int value)
    {
        // Pads only 0 to 9; values of 100 or more print in full.
        return value < 10 ? "0" + value : value.ToString();
    }

    /// <summary>
    /// 拼接字符串
    /// </summary>
    public static string SpliceString(params string[] arr)
    {
        StringBuilder sb = new StringBuilder();
        // A null array gives an empty string, and null elements append nothing.
        if (arr != null)
        {
            foreach (string s in arr)
            {
                sb.Append(s);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 连接两段字节 (包头+包体)
    /// </summary>
    public static byte[] GetConnect(byte[] a, byte[] b)
    {
        // Null inputs count as empty, so the result is never null; e.g. 4 header bytes and 10 body
        // bytes give 14 bytes with the body starting at index 4.
        if (a == null)
        {
            a = new byte[0];
        }
        if (b == null)
        {
            b = new byte[0];
        }
        byte[] result = new byte[a.Length + b.Length];
        Buffer.BlockCopy(a, 0, result, 0, a.Length);
        Buffer.BlockCopy(b, 0, result, a.Length, b.Length);
        return result;
    }

    /// <summary>
    /// 创建文件所在的目录
    /// </summary>
    public static void CreateDir(string filePath)
    {
        string dir = Path.GetDirectoryName(filePath);
        // A bare file name has no directory part, so nothing is created.
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }
}
