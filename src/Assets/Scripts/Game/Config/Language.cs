/*
 * Supplies display text: table text looked up by id with optional format arguments, fixed strings
 * usable before the language table is loaded, abbreviated large numbers, numbers written in
 * Chinese characters, and names for several enums. The Chinese number writer splits off 亿 and 万
 * groups recursively and spells out the part under 10000 digit by digit. LanguageConfigVo holds
 * one row of the language table, and its text property picks the column for the current language.
 */
using System;
using System.Text;

/// <summary>
/// 多语言文字
/// 静态: 语言表 (Language, LanguageConfigVo) 的文字和数字、枚举的描述
/// 实例 (Singleton&lt;Language&gt;.Ins): 表格加载之前就要显示的文字 (加载进度、连接出错弹窗)
/// </summary>
public class Language : Singleton<Language>
{
    public const int LANGUAGE_ID_1591 = 1591;
    public const int LANGUAGE_ID_1592 = 1592;
    public const int LANGUAGE_ID_1593 = 1593;
    public const int LANGUAGE_ID_1594 = 1594;
    public const int LANGUAGE_ID_1595 = 1595;

    public class LanguageType
    {
        /// <summary>
        /// 界面原文的语言 (版本号等写死的文字是中文)
        /// </summary>
        public const ELanguageType TranslateType = ELanguageType.Chinese;
    }

    //================== 表格加载前用的文字 ==================
    public string PreloadWav = "正在加载资源...";
    /// <summary>
    /// These are instance fields read through the singleton, because the language table is not
    /// loaded yet when these strings are shown.
    /// </summary>
    public string sure = "确定";
    public string retry = "重试";
    public string tip = "提示";
    public string update = "更新";
    public string connectLoginError = "连接登录服务器失败，请检查网络后重试";
    public string connectGameError = "与游戏服务器的连接已断开，请重新连接";
    public string connectLogin_ConnectMediator = "正在连接登录服务器...";
    public string connectGame_ConnectMediator = "正在连接游戏服务器...";
    public string downLoadFail = "资源下载失败，请检查网络后重试";
    public string appVersionLow = "当前版本过低，请更新到最新版本。";

    private static readonly string[] CHINESE_DIGITS = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
    /// <summary>
    /// Indexed by a digit's place within a group of four, counted from the right.
    /// </summary>
    private static readonly string[] CHINESE_UNITS = { "", "十", "百", "千" };

    /// <summary>
    /// 语言表中的文字 (随 Game.Ins.curLanguageType), 有参数时按 {0} {1}... 填入
    /// 找不到的 id 显示 "#id"
    /// </summary>
    public static string GetTextByLanguageId(int id, params object[] args)
    {
        LanguageConfigVo vo = ConfigManager.Ins.Get<LanguageConfigVo>(id);
        // A missing id is logged and shown as "#" followed by the id, so id 42 shows as #42.
        if (vo == null)
        {
            LogUtil.LogError_sys("Language 找不到文字 id = " + id, false);
            return "#" + id;
        }
        string text = vo.text ?? string.Empty;
        if (args == null || args.Length == 0)
        {
            return text;
        }
        // A text whose placeholders do not fit the arguments is logged and returned unformatted
        // instead of throwing.
        try
        {
            return string.Format(text, args);
        }
        catch (FormatException)
        {
            LogUtil.LogError_sys("Language 文字参数不符 id = " + id + " : " + text, false);
            return text;
        }
    }

    /// <summary>
    /// 表格中写成 \n 的换行
    /// </summary>
    public static string AddLineBreak(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        // Replaces the two characters backslash and n, as stored in the table, with a real
        // newline; null or empty input gives an empty string.
        return str.Replace("\\n", "\n");
    }

    /// <summary>
    /// 大数值缩写: 中文 10万 / 1.5亿, 其它语言 100K / 1.5M
    /// </summary>
    public static string GetBigValueString(long value)
    {
        long abs = Math.Abs(value);
        // No Game instance counts as Chinese. Chinese uses 万 from 100000 and 亿 from 100000000;
        // other languages use K from 100000 and M from 10000000. Below 100000, every language
        // shows the full number.
        bool chinese = Game.Ins == null || Game.Ins.curLanguageType == ELanguageType.Chinese || Game.Ins.curLanguageType == ELanguageType.Tw;
        if (chinese)
        {
            bool tw = Game.Ins != null && Game.Ins.curLanguageType == ELanguageType.Tw;
            if (abs >= 100000000)
            {
                return Shorten(value, 100000000) + (tw ? "億" : "亿");
            }
            if (abs >= 100000)
            {
                return Shorten(value, 10000) + (tw ? "萬" : "万");
            }
        }
        else
        {
            if (abs >= 10000000)
            {
                return Shorten(value, 1000000) + "M";
            }
            if (abs >= 100000)
            {
                return Shorten(value, 1000) + "K";
            }
        }
        return value.ToString();
    }

    //保留一位小数 (舍去), 整数时不带小数
    private static string Shorten(long value, long unit)
    {
        // Integer division truncates toward zero: 123456 in units of 10000 gives 123 tenths and
        // shows 12.3, while 150000 gives 150 and shows 15. For negatives, Math.Abs keeps the minus
        // sign only on the whole part, so -123456 shows -12.3.
        long tenths = value * 10 / unit;
        if (tenths % 10 == 0)
        {
            return (tenths / 10).ToString();
        }
        return (tenths / 10) + "." + Math.Abs(tenths % 10);
    }

    /// <summary>
    /// "12" -> "十二"; 不是整数时原样返回
    /// </summary>
    public static string NumChangeToChinese(string number)
    {
        int value;
        if (int.TryParse(number, out value))
        {
            return NumToChinese(value);
        }
        return number;
    }

    /// <summary>
    /// 整数的中文写法: 8 -> 八, 10 -> 十, 21 -> 二十一, 105 -> 一百零五, 20000 -> 二万
    /// </summary>
    public static string NumToChinese(int value)
    {
        if (value == 0)
        {
            return CHINESE_DIGITS[0];
        }
        if (value < 0)
        {
            // Widening to long before negating keeps int.MinValue from overflowing.
            return "负" + NumToChinese(-(long)value);
        }
        return NumToChinese((long)value);
    }

    private static string NumToChinese(long value)
    {
        // Values of 10000 and up are split into a high part with its unit and a low remainder, and
        // each part is written recursively.
        if (value >= 100000000)
        {
            return JoinChinese(value / 100000000, "亿", value % 100000000);
        }
        if (value >= 10000)
        {
            return JoinChinese(value / 10000, "万", value % 10000);
        }
        StringBuilder sb = new StringBuilder();
        string digits = value.ToString();
        bool zero = false;
        // Trace for 105: the 1 in the hundreds gives 一百, the 0 only sets the zero flag, then the 5
        // adds 零 before itself, giving 一百零五. A run of zeros writes one 零, and only before a later
        // non-zero digit, so 10 is 十.
        for (int i = 0; i < digits.Length; i++)
        {
            int d = digits[i] - '0';
            int unit = digits.Length - 1 - i;
            if (d == 0)
            {
                zero = true;
                continue;
            }
            if (zero && sb.Length > 0)
            {
                sb.Append(CHINESE_DIGITS[0]);
            }
            zero = false;
            //十几 不说 一十几
            if (!(d == 1 && unit == 1 && i == 0))
            {
                sb.Append(CHINESE_DIGITS[d]);
            }
            sb.Append(CHINESE_UNITS[unit]);
        }
        return sb.ToString();
    }

    private static string JoinChinese(long high, string unit, long low)
    {
        string str = NumToChinese(high) + unit;
        if (low == 0)
        {
            return str;
        }
        string lowStr = NumToChinese(low);
        //不足千位补零: 一万零五
        long limit = unit == "亿" ? 10000000 : 1000;
        // The limit is 1000 for 万 and 10000000 for 亿, so a remainder short of the group's top
        // digit gets a 零. For example, 10005 gives 一万零五 and 100050000 gives 一亿零五万, while 11500
        // gives 一万一千五百.
        if (low < limit)
        {
            str += CHINESE_DIGITS[0];
            //一万零十五 -> 一万零一十五
            if (low >= 10 && low < 20)
            {
                // Restores the leading 一 that the digit loop drops for 10 to 19, so 10015 gives
                // 一万零一十五.
                lowStr = CHINESE_DIGITS[1] + lowStr;
            }
        }
        return str + lowStr;
    }

    //================== 枚举描述 ==================

    /// <summary>
    /// 品质: 白 绿 蓝 紫 橙 红
    /// </summary>
    public static string GetERareDesc(ERare rare)
    {
        switch (rare)
        {
            case ERare.bai: return "白色";
            case ERare.lv: return "绿色";
            case ERare.lan: return "蓝色";
            case ERare.zi: return "紫色";
            case ERare.cheng: return "橙色";
            case ERare.hong: return "红色";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// 某品质武将开放招募的提示, %s 处填品质描述
    /// </summary>
    public static string GetERareUnLockDesc(ERare rare)
    {
        // Every rarity except none gets the same template; the caller substitutes the %s.
        if (rare == ERare.none)
        {
            return string.Empty;
        }
        return "主公等级提升，酒馆中现在可以招募到%s了！";
    }

    public static string GetEOfficialPositionDesc(EOfficialPosition position)
    {
        switch (position)
        {
            case EOfficialPosition.monarch: return "君主";
            case EOfficialPosition.firstClassMinister: return "一品大臣";
            case EOfficialPosition.secondClassMinister: return "二品大臣";
            case EOfficialPosition.duke: return "刺史";
            case EOfficialPosition.deputyDuke: return "副刺史";
            case EOfficialPosition.civilians: return "平民";
            default: return string.Empty;
        }
    }

    public static string GetEPlayerCampDesc(ENationCamp camp)
    {
        switch (camp)
        {
            case ENationCamp.wei: return "魏";
            case ENationCamp.shu: return "蜀";
            case ENationCamp.wu: return "吴";
            default: return string.Empty;
        }
    }

    public static string GetEEquipTypeDesc(EEquipType equipType)
    {
        switch (equipType)
        {
            case EEquipType.wuqi: return "武器";
            case EEquipType.kuijia: return "盔甲";
            case EEquipType.zuoqi: return "坐骑";
            case EEquipType.shipin: return "饰品";
            default: return string.Empty;
        }
    }
}

/// <summary>
/// 语言表 (表名 Language): id, textChinese, textEnglish, textKorean, textTw
/// 文字可含 {0} {1}... 参数位和 \n
/// </summary>
public class LanguageConfigVo : BaseConfigVo
{
    public string textChinese;
    public string textEnglish;
    public string textKorean;
    public string textTw;

    public string text
    {
        get
        {
            return GetStrByType(textChinese, textEnglish, textKorean, textTw);
        }
    }
}
