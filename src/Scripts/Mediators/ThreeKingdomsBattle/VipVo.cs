using UnityEngine;
/// <summary>
/// vipVo
/// </summary>
public class VipVo
{
    /// <summary>
    /// VIP 等级Id
    /// </summary>
    public int vipId;
    /// <summary>
    /// 状态
    /// </summary>
    public VipGetRewardState state;
    /// <summary>
    /// 配置表
    /// </summary>
    public VipConfigVo configVo;

    /// <summary>
    /// configVo is looked up once at creation and is not refreshed when state changes.
    /// </summary>
    public VipVo(int id, VipGetRewardState rewardState)
    {
        vipId = id;
        state = rewardState;
        configVo = ConfigManager.Ins.Get<VipConfigVo>(vipId);
    }

    public void UpdateInfo()
    {
    }
}
