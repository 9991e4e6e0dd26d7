/// <summary>
/// Top-level item categories; resource is an alias of baseResources at 0, so the two names compare
/// equal. The values run from 0 to 10 but skip 8, so an int of 8 cast to this type gives an unnamed
/// value.
/// </summary>
public enum ItemTopType
{
    /// <summary>
    /// 基础道具
    /// </summary>
    baseResources                                       = 0,
    resource                                            = baseResources,
    battlefield_props_def                               = 1,
    battlefield_props_atk                               = 2,
    Strategics                                          = 3,
    equipment                                           = 4,
    general                                             = 5,
    treasureBox                                         = 6,
    /// <summary>
    /// 活动道具
    /// </summary>
    inline_activity                                     = 7,
    change_name_card                                    = 9,
    battlefield_props_special                           = 10,
}
