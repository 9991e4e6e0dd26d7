/// <summary>
/// 全局常量
/// </summary>
public class DefineConst
{
    /// <summary>
    /// 常量表(CurConfigConfigVo)的id
    /// </summary>
    public enum ConstEnum
    {
        /// <summary>
        /// 声望商店刷新 类型|小时;类型|小时
        /// </summary>
        NPC_Shop = 6001,
    }
}
