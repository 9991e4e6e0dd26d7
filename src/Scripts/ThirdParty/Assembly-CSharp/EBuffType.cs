/// <summary>
/// Values are explicit and out of order: Shield is 15 though it is listed after StunSim at 1002.
/// </summary>
public enum EBuffType
{
    None = 0,                   // 无效
    AddAtk = 1,                 // 加攻击力
    AddCrit = 2,                // 加暴击率
    AddCritDamage = 3,          // 加暴击伤害
    AddDefense = 4,             // 加防御
    StunSim = 1002,             // 模拟眩晕效果
    StunRepulseSim = 1003,      // 模拟眩晕击退效果
    Shield = 15,                // 护盾
    SuperArmor = 1005,          // 霸体
    MaxHpDamage = 25,           // 根据最大HP伤害
    CurrentHpDamage = 26,       // 根据当前HP伤害
    Poisoning = 40,             // 中毒
    Recover = 41,               // 回血
}
