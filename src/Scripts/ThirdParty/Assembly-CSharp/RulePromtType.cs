/// <summary>
/// 规则提示弹窗类型; 唯一的调用处把它作为 OpenPopUpMediatorTwo 的字号参数传入, 故取弹窗默认字号
/// </summary>
public enum RulePromtType
{
    VipLevel = 22,  //VIP等级不足提示
}
