/// <summary>
/// 字符串常量 表格字段的分隔符
/// </summary>
public class StringConstant
{
    public const string STR_SIGN_UNDERLINE = "_";
    public const string STR_SIGN_SEMICOLON = ";";
    /// <summary>
    /// Separates parts within one entry; ";" separates entries, as in 次数|金币;次数|金币.
    /// </summary>
    public const string STR_SIGN_OR = "|";
}
