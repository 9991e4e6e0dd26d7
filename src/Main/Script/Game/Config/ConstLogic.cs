//常用配置
public class Const
{
    /// <summary>
    /// Only the Y component is set, at -135; X and Z stay zero.
    /// </summary>
    public static readonly UnityEngine.Vector3 DEFAULT_BATTLE_ENTITY_ROTATION = new UnityEngine.Vector3(0, -135, 0);

    /// <summary>
    /// The four-argument constructor sets alpha to 1 explicitly, and the three-argument
    /// constructors below default alpha to 1 in Unity, so all these colors are opaque.
    /// </summary>
    public static readonly UnityEngine.Color ColorIcon = new UnityEngine.Color(0.22f, 0.24f, 0.314f, 1);
    public static readonly UnityEngine.Color ColorYellow = new UnityEngine.Color(1, 1, 0);
    public static readonly UnityEngine.Color ColorRed = new UnityEngine.Color(1, 0, 0);
    /// <summary>
    /// 0.3764706 times 255 is 96, so this is the same color GetColor(96, 96, 96) would build.
    /// </summary>
    public static readonly UnityEngine.Color ColorGray = new UnityEngine.Color(0.3764706f, 0.3764706f, 0.3764706f);
    /// <summary>
    /// On the 0 to 255 scale the channels work out to 148, 147 and 147, so red sits one step above
    /// green and blue.
    /// </summary>
    public static readonly UnityEngine.Color ColorGray2 = new UnityEngine.Color(0.5803922f, 0.5764706f, 0.5764706f);
    /// <summary>
    /// 0.7058824 is 180/255, so this is full red, green at 180 and no blue.
    /// </summary>
    public static readonly UnityEngine.Color ColorOrange = new UnityEngine.Color(1, 0.7058824f, 0);

    /// <summary>
    /// These fields call GetColor while Const is being statically initialized. A malformed hex
    /// string does not throw here; it logs an error and the field becomes white.
    /// </summary>
    public static readonly UnityEngine.Color whiteTextColor = GetColor("bebeb7");
    public static readonly UnityEngine.Color yellowTextColor = GetColor("fdc500");
    public static readonly UnityEngine.Color greenTextColor = GetColor("2af00f");
    public static readonly UnityEngine.Color redTextColor = GetColor("dd3030");
    public static readonly UnityEngine.Color white3TextColor = GetColor("ebeadd");
    /// <summary>
    /// GetColor reads only the first six characters, so the trailing FF of an eight-digit string is
    /// ignored and alpha is always 1.
    /// </summary>
    public static readonly UnityEngine.Color blackGreenTextColor = GetColor("57574CFF");

    /// <summary>
    /// Each area color parses the same text as its matching *AreanColorStr constant below, so the
    /// Color and the markup string give one shade; change both together.
    /// </summary>
    public static readonly UnityEngine.Color redAreanColor = GetColor("FF1F1FFF");
    public static readonly UnityEngine.Color greenAreanColor = GetColor("4EBF21FF");
    public static readonly UnityEngine.Color blueAreanColor = GetColor("0E57FFFF");

    /// <summary>
    /// The *Str constants are raw hex for GetColorString(s, colorHex) markup. The white, yellow,
    /// green, red and white3 entries repeat the hex parsed into the Color fields above, so edit
    /// each pair together.
    /// </summary>
    public const string orangeTextColorStr = "ffa632";
    public const string whiteTextColorStr = "bebeb7";
    public const string yellowTextColorStr = "fdc500";
    public const string greenTextColorStr = "2af00f";
    public const string redTextColorStr = "dd3030";

    public const string yellow2TextColorStr = "e5ac3f";
    public const string white2TextColorStr = "acaba4";
    public const string white3TextColorStr = "ebeadd";

    /// <summary>
    /// GetColorString copies the hex into the tag unchanged, so these eight-character values reach
    /// the markup with their last pair intact. GetColor, by contrast, drops that pair.
    /// </summary>
    public const string purpleTextColorStr = "BC00F2FF";
    public const string blueTextColorStr = "5EA2FFFF";

    public const string blackGreenTextColorStr = "57574CFF";

    public const string blueAreanColorStr = "0E57FFFF";
    public const string greenAreanColorStr = "4EBF21FF";
    public const string redAreanColorStr = "FF1F1FFF";

    /// <summary>
    /// Parsed from the same hex as yellowTextColor, so a normal button label matches yellow text.
    /// </summary>
    public static readonly UnityEngine.Color btnLabelNormalColor = GetColor("fdc500");
    /// <summary>
    /// Unity's Color.gray is 0.5 on each channel with alpha 1.
    /// </summary>
    public static readonly UnityEngine.Color btnLabelDisabledColor = UnityEngine.Color.gray;

    public static readonly UnityEngine.Color btnNormalColor = UnityEngine.Color.white;
    /// <summary>
    /// 188/255 is about 0.737 per channel; the pressed tint below, at 170, is about 0.667 and so
    /// darker.
    /// </summary>
    public static readonly UnityEngine.Color btnHoverColor = GetColor(188, 188, 188);
    public static readonly UnityEngine.Color btnPressedColor = GetColor(170, 170, 170);
    public static readonly UnityEngine.Color btnDisabledColor = UnityEngine.Color.gray;

    #region 加载资源
    public const string star = "*";
    public const string atlas = "atlas/";
    #endregion

    #region Animation
    public const float DEFAULT_ANIMATOR_SPEED = 0.375f;
    #endregion

    #region 建筑系统
    public const float BUILDING_MAP_SCALE_NEAR = 0.75f;//建筑地图近视下缩放
    public const float BUILDING_MAP_SCALE_FAR = 0.35f;//建筑地图远视两下缩放
    #endregion

    public const string DefaultGemIcon = "icon_dj_0000_01";

    #region 稀有度颜色
    /// <summary>
    /// These parse the same hex as the private *RareColorStr constants further down, so
    /// GetRareColor and GetRareColorStr return matching shades for one ERare; keep the two lists in
    /// step.
    /// </summary>
    private static readonly UnityEngine.Color whiteRareColor = GetColor("eae2ca");
    private static readonly UnityEngine.Color greenRareColor = GetColor("63f037");
    private static readonly UnityEngine.Color blueRareColor = GetColor("37a3f0");
    private static readonly UnityEngine.Color purpleRareColor = GetColor("ce22ff");
    private static readonly UnityEngine.Color orangeRareColor = GetColor("ffa632");
    private static readonly UnityEngine.Color redRareColor = GetColor("ff303f");

    /// <summary>
    /// Returned by GetTeamBorderColor, one per ERare value, with white as the fallback.
    /// </summary>
    private static readonly UnityEngine.Color whiteTeamBorder = GetColor("9fa4bb");
    private static readonly UnityEngine.Color greenTeamBorder = GetColor("278e44");
    private static readonly UnityEngine.Color blueTeamBorder = GetColor("0b5bcc");
    private static readonly UnityEngine.Color purpleTeamBorder = GetColor("9325cd");
    private static readonly UnityEngine.Color orangeTeamBorder = GetColor("cc7e0b");
    private static readonly UnityEngine.Color redTeamBorder = GetColor("cb3338");

    /// <summary>
    /// Only the first six characters are parsed, so the trailing space in some of these strings
    /// does not change the result.
    /// </summary>
    private static readonly UnityEngine.Color whiteTeamBg = GetColor("a3a7b7 ");
    private static readonly UnityEngine.Color greenTeamBg = GetColor("55b073 ");
    private static readonly UnityEngine.Color blueTeamBg = GetColor("5a6fd8 ");
    private static readonly UnityEngine.Color purpleTeamBg = GetColor("995ad8 ");
    private static readonly UnityEngine.Color orangeTeamBg = GetColor("c47d45 ");
    private static readonly UnityEngine.Color redTeamBg = GetColor("a73e3e");

    /// <summary>
    /// Returned by GetBorderColor; the white entry is Unity's pure white rather than a parsed
    /// value.
    /// </summary>
    private static readonly UnityEngine.Color whiteCommonBorder = UnityEngine.Color.white;
    private static readonly UnityEngine.Color greenCommonBorder = GetColor(105, 198, 131);
    private static readonly UnityEngine.Color blueCommonBorder = GetColor(101, 164, 204);
    private static readonly UnityEngine.Color purpleCommonBorder = GetColor(163, 115, 179);
    private static readonly UnityEngine.Color orangeCommonBorder = GetColor(198, 151, 105);
    private static readonly UnityEngine.Color redCommonBorder = GetColor(198, 105, 105);

    /// <summary>
    /// These guard colors are what GetBgColor returns; GetTeamBgColor returns the team background
    /// set above instead.
    /// </summary>
    private static readonly UnityEngine.Color whiteGuard = GetColor(152, 159, 160);
    private static readonly UnityEngine.Color greenGuard = GetColor(85, 176, 115);
    private static readonly UnityEngine.Color blueGuard = GetColor(90, 111, 216);
    private static readonly UnityEngine.Color purpleGuard = GetColor(153, 90, 216);
    private static readonly UnityEngine.Color orangeGuard = GetColor(196, 125, 69);
    private static readonly UnityEngine.Color redGuard = GetColor(167, 62, 62);

    /// <summary>
    /// Wraps s in bracket color markup. For s = "50" and colorHex = "dd3030" the result is
    /// [dd3030]50[-], where [-] closes the color.
    /// </summary>
    public static string GetColorString(string s, string colorHex)
    {
        return "[" + colorHex + "]" + s + "[-]";
    }
    /// <summary>
    /// Builds the same markup from a Color by turning each of red, green and blue into two hex
    /// digits; alpha is dropped.
    /// </summary>
    public static string GetColorString(string s, UnityEngine.Color color)
    {
        // The int cast truncates rather than rounds: r = 0.5 gives 127.5, which becomes 127 and is
        // written as 7F.
        string r = TransDToX((int)(color.r * 255));
        string g = TransDToX((int)(color.g * 255));
        string b = TransDToX((int)(color.b * 255));
        return "[" + r + g + b + "]" + s + "[-]";
    }
    /// <summary>
    /// Returns value as uppercase hex, left-padded to two digits for values 0 to 15.
    /// </summary>
    static string TransDToX(int value)
    {
        string X = value.ToString("X");
        // Without the pad, 12 would become C and shift every following channel in the six-digit
        // tag; with it, 12 becomes 0C.
        if (value < 16)
        {
            X = "0" + X;
        }
        return X;
    }
    /// <summary>
    /// Converts 0 to 255 channels to Unity's 0 to 1 floats with alpha 1; for example, 170 becomes
    /// 170/255, about 0.667.
    /// </summary>
    public static UnityEngine.Color GetColor(int r, int g, int b)
    {
        return new UnityEngine.Color(r / 255f, g / 255f, b / 255f, 1);
    }
    /// <summary>
    /// Reads characters 0-1, 2-3 and 4-5 as red, green and blue in hex and ignores anything after
    /// the sixth character. For "ff8000" this gives 255, 128 and 0, or about 1, 0.502 and 0.
    /// </summary>
    public static UnityEngine.Color GetColor(string hex)
    {
        try
        {
            // HexNumber accepts both upper and lower case digits, so "FF" and "ff" both parse to
            // 255.
            int r = System.Int32.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            int g = System.Int32.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            int b = System.Int32.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return new UnityEngine.Color(r / 255f, g / 255f, b / 255f, 1);
        }
        catch (System.Exception)
        {
            // A null string, one shorter than six characters, or one with non-hex digits throws in
            // Substring or Parse and lands here. The error is logged and white is returned, so
            // callers never see the exception.
            LogUtil.LogError_sys("GetColor Error : hex = " + hex);
            return UnityEngine.Color.white;
        }
    }

    /// <summary>
    /// Returns hex text for markup; any ERare other than the six listed falls back to the white
    /// string.
    /// </summary>
    public static string GetRareColorStr(ERare rare)
    {
        switch (rare)
        {
            case ERare.bai:     return whiteRareColorStr;
            case ERare.lv:      return greenRareColorStr;
            case ERare.lan:     return blueRareColorStr;
            case ERare.zi:      return purpleRareColorStr;
            case ERare.cheng:   return orangeRareColorStr;
            case ERare.hong:    return redRareColorStr;
            default:            return whiteRareColorStr;
        }
    }

    /// <summary>
    /// Same hex as the matching *RareColor fields above; the orange entry also equals
    /// orangeTextColorStr.
    /// </summary>
    private const string whiteRareColorStr = "eae2ca";
    private const string greenRareColorStr = "63f037";
    private const string blueRareColorStr = "37a3f0";
    private const string purpleRareColorStr = "ce22ff";
    private const string orangeRareColorStr = "ffa632";
    private const string redRareColorStr = "ff303f";
    
    // 返回颜色名字
    public static string GetColorName(ERare eRare)
    {
        // Looks up a localized rare name through Language; any unlisted ERare gets the same id as
        // bai.
        switch (eRare)
        {
            case ERare.bai:     return Language.GetTextByLanguageId(1596);
            case ERare.lv:      return Language.GetTextByLanguageId(1597);
            case ERare.lan:     return Language.GetTextByLanguageId(1598);
            case ERare.zi:      return Language.GetTextByLanguageId(1599);
            case ERare.cheng:   return Language.GetTextByLanguageId(1600);
            case ERare.hong:    return Language.GetTextByLanguageId(1601);
            default:            return Language.GetTextByLanguageId(1596);
        }
    }

    /// <summary>
    /// Same mapping as GetRareColorStr, but returns the parsed Color; unlisted values fall back to
    /// white.
    /// </summary>
    public static UnityEngine.Color GetRareColor(ERare rare)
    {
        switch (rare)
        {
            case ERare.bai:     return whiteRareColor;
            case ERare.lv:      return greenRareColor;
            case ERare.lan:     return blueRareColor;
            case ERare.zi:      return purpleRareColor;
            case ERare.cheng:   return orangeRareColor;
            case ERare.hong:    return redRareColor;
            default:            return whiteRareColor;
        }
    }

    public static UnityEngine.Color GetTeamBorderColor(ERare rare)
    {
        switch (rare)
        {
            case ERare.bai:     return whiteTeamBorder;
            case ERare.lv:      return greenTeamBorder;
            case ERare.lan:     return blueTeamBorder;
            case ERare.zi:      return purpleTeamBorder;
            case ERare.cheng:   return orangeTeamBorder;
            case ERare.hong:    return redTeamBorder;
            default:            return whiteTeamBorder;
        }
    }

    public static UnityEngine.Color GetTeamBgColor(ERare rare)
    {
        switch (rare)
        {
            case ERare.bai:     return whiteTeamBg;
            case ERare.lv:      return greenTeamBg;
            case ERare.lan:     return blueTeamBg;
            case ERare.zi:      return purpleTeamBg;
            case ERare.cheng:   return orangeTeamBg;
            case ERare.hong:    return redTeamBg;
            default:            return whiteTeamBg;
        }
    }

    /// <summary>
    /// Maps to the common border set; the fallback is pure white.
    /// </summary>
    public static UnityEngine.Color GetBorderColor(ERare eRare)
    {
        switch (eRare)
        {
            case ERare.bai:     return whiteCommonBorder;
            case ERare.lv:      return greenCommonBorder;
            case ERare.lan:     return blueCommonBorder;
            case ERare.zi:      return purpleCommonBorder;
            case ERare.cheng:   return orangeCommonBorder;
            case ERare.hong:    return redCommonBorder;
            default:            return whiteCommonBorder;
        }
    }

    /// <summary>
    /// Despite the Bg name, this returns the guard colors, not the team backgrounds from
    /// GetTeamBgColor.
    /// </summary>
    public static UnityEngine.Color GetBgColor(ERare eRare)
    {
        switch (eRare)
        {
            case ERare.bai:     return whiteGuard;
            case ERare.lv:      return greenGuard;
            case ERare.lan:     return blueGuard;
            case ERare.zi:      return purpleGuard;
            case ERare.cheng:   return orangeGuard;
            case ERare.hong:    return redGuard;
            default:            return whiteGuard;
        }
    }  
    #endregion

    #region 道具

    #region 通用道具ID
    /// <summary>
    /// 金币
    /// </summary>
    public const int ITEM_GOLD = 1000001;
    /// <summary>
    /// 铜钱
    /// </summary>
    public const int ITEM_COIN = 1000002;
    /// <summary>
    /// 粮草
    /// </summary>
    public const int ITEM_FOOD = 1000003;
    /// <summary>
    /// 大理石
    /// </summary>
    public const int ITEM_MARBLE = 1000004;
    /// <summary>
    /// 钢铁
    /// </summary>
    public const int ITEM_IRON = 1000005;
    /// <summary>
    /// 武将经验道具
    /// </summary>
    public const int ITEM_EXPERIENCE = 1000006;
    /// <summary>
    /// 功勋
    /// </summary>
    public const int ITEM_EXPLOIT = 1000007;
    /// <summary>
    /// VIP经验
    /// </summary>
    public const int ITEM_VIP_EXP = 1000008;
    /// <summary>
    /// 美酒
    /// </summary>
    public const int ITEM_WINE = 1010101;
    /// <summary>
    /// 宝箱钥匙
    /// </summary>
    public const int ITEM_LIGHNING = 1010201;
    /// <summary>
    /// 兵法书
    /// </summary>
    public const int ITEM_STRATEGICS_BOOK = 1030101;
    /// <summary>
    /// 礼包
    /// </summary>
    public const int ITEM_GIFT = 1030201;
    /// <summary>
    /// 贵重物品
    /// </summary>
    public const int ITEM_GIFT_PRECIOUS = 1030202;
    /// <summary>
    /// 加速锤
    /// </summary>
    public const int ITEM_ACCELERATE_HAMMER = 1030501;
    /// <summary>
    /// 初级打造锤
    /// </summary>
    public const int ITEM_FORGING_HAMMER = 1040101;
    /// <summary>
    /// 高级打造锤
    /// </summary>
    public const int ITEM_FORGING_HAMMER_ADVANCED = 1040102;
    /// <summary>
    /// 献祭碎片
    /// </summary>
    public const int ITEM_SACRIFICE_SLIVER = 1030401;
    /// <summary>
    /// 食材
    /// </summary>
    public const int ITEM_SACRIFICE_FOOD = 1030402;

    /// <summary>
    /// 白级及白级以下强化材料（玄铁 装备初级材料）
    /// </summary>
    public const int ITEM_EQUIP_MATERIAL_01 = 1040201;

    /// <summary>
    /// 蓝级-紫级强化材料 装备中级材料
    /// </summary>
    public const int ITEM_EQUIP_MATERIAL_02 = 1040202;

    /// <summary>
    /// 橙级-红级强化材料 装备高级材料
    /// </summary>
    public const int ITEM_EQUIP_MATERIAL_03 = 1040203;

    /// <summary>
    /// 橙将卡
    /// </summary>
    public const int ITEM_GRANT_ORANGE = 1050101;
    /// <summary>
    /// 红将卡
    /// </summary>
    public const int ITEM_GRANT_RED = 1050102;
    /// <summary>
    /// 将缘卡
    /// </summary>
    public const int ITEM_CARD = 1070101;
    /// <summary>
    /// 酒樽
    /// </summary>
    public const int ITEM_WINE_CUB = 1070102;
    /// <summary>
    /// 兵法书
    /// </summary>
    public const int ITEM_BOOK = 1070103;
    /// <summary>
    /// 宝石磨刀石
    /// </summary>
    public const int ITEM_GEM_SWORD = 1070104;
    /// <summary>
    /// 军功旗
    /// </summary>
    public const int ITEM_MILITALY_FLAG = 1030301;
    /// <summary>
    /// 军团经验旗
    /// </summary>
    public const int ITEM_EXP_FLAG = 1030302;
    /// <summary>
    /// 虎符
    /// </summary>
    public const int ITEM_TIGER = 1080101;
    /// <summary>
    /// 改名卡
    /// </summary>
    public const int CHANGE_NAME_CARD = 1090101;
    /// <summary>
    /// 天赐盘缠
    /// </summary>
    public const int ITEM_TSPL = 1100101;          
    /// <summary>
    /// 前线军粮
    /// </summary>
    public const int ITEM_QXJL = 1100202;

    /// <summary>
    /// 随身军粮
    /// </summary>
    public const int ITEM_SDJL = 1100203;

    /// <summary>
    ///储存军粮
    /// </summary>
    public const int ITEM_CJJL = 1100204;          

#region 称号
    /// <summary>
    /// 讨伐中郎将
    /// </summary>
    public const int ITEM_TJ = 1020401;
    /// <summary>
    /// 破虏将军
    /// </summary>
    public const int ITEM_QC = 1020402;
    /// <summary>
    /// 扬武将军
    /// </summary>
    public const int ITEM_SY = 1020403;
    /// <summary>
    /// 横野将军
    /// </summary>
    public const int ITEM_HY = 1020404;
    /// <summary>
    /// 破讨将军
    /// </summary>
    public const int ITEM_QS = 1020405;

#endregion
#endregion

//------------------------------------------------------------------------------城战专用道具-------------------------------------------------------------------------

    /// <summary>
    /// 援军道具，主战场使用
    /// </summary>
    public const int ITEM_YUAN_JUN = 9000001;

    /// <summary>
    /// 城墙加血药瓶，城战战斗使用
    /// </summary>
    public const int ITEM_WALL_HP = 9000002;

    #endregion

    #region 战斗（单局战斗）
    #region MMO战斗
    internal const float nextDis = 1.0f;                                    //索敌距离
    internal const float DeadAnimatorTime = 3f;                             //死亡动画时间
    /// <summary>
    /// Monster.DoClear and Leader.DoClear wait this many seconds after hiding a creature before
    /// TimerDoClear runs.
    /// </summary>
    internal const float BodyDisappearTime = 2f;                            //尸体消失时间

    internal const float purseMaxDis = 999.0f;                              //追击距离

    internal const string PlayerMainMmo = "PlayerMainMmo";                  //主角(镜像)
    #endregion

    #region SLG
    internal const string PlayerMainSlg = "PlayerMainSlg";                  //玩家主界
    internal const string MonsterMainSlg = "MonsterMainSlg";                //怪物主界（Boss)
    internal const string WallMainSlg = "WallMainSlg";                      //城墙界面（Boss)
    #endregion

    #endregion

    #region LuaKeyPath
    public const string LANDETOR = "LANDETOR";
    #endregion

    #region 删除类型
    public const int OperateDelete = 1;
    #endregion
}
