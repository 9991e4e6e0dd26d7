/// <summary>
/// Values repeat across name prefixes: general_seal and Strategics_bingshu are both 1. A subtype is
/// distinct only together with its ItemTopType. ToString of a repeated value returns just one of
/// the names that share it.
/// </summary>
public enum ItemSubType
{
    /// <summary>
    /// 武略道具-兵书
    /// </summary>
    Strategics_bingshu                          = 1,
    /// <summary>
    /// 武略道具-礼物
    /// </summary>
    Strategics_gift                             = 2,
    /// <summary>
    /// 武略道具-经验旗
    /// </summary>
    Strategics_experience_flag                  = 3,
    /// <summary>
    /// 武略道具-祭旗材料
    /// </summary>
    Strategics_sacrifice_prop                   = 4,
    /// <summary>
    /// 武略道具-加速锤子
    /// </summary>
    Strategics_speedup_hammer                   = 5,

    /// <summary>
    /// 装备道具-装备强化锤子
    /// </summary>
    equipment_strengthen_hammer                 = 1,
    /// <summary>
    /// 装备道具-装备魂匣（装备碎片）
    /// </summary>
    equipment_fragment_soul                     = 2,

    /// <summary>
    /// 武将道具-军师印
    /// </summary>
    general_seal                                = 1,

    /// <summary>
    /// 活动道具
    /// </summary>
    inline_activity_item                        = 1,

    //宝箱类道具！！！！
    /// <summary>
    /// 随机宝箱
    /// </summary>
    treasureBox_random_box                       = 1,
    /// <summary>
    /// 充值返还宝箱
    /// </summary>
    treasureBox_recharge_box                     = 2,
    /// <summary>
    /// 自选礼盒
    /// </summary>
    treasureBox_can_select_box                   = 3,

    /// <summary>
    /// These two values, 1 and 2, also belong to earlier members.
    /// </summary>
    battlefield_props_special_tspl               = 1,
    battlefield_props_special_xxjl               = 2,
}
