/// <summary>
/// Applies the server's answer to a flag upgrade request. A null flag is logged and stops
/// processing before anything changes. Otherwise resources are updated, the cached flag's config id
/// / 100 is captured, and the new flag data is merged through FlagData.UpdateArmyFlag. On success
/// it refreshes global properties, role data when sent, team power and the flag main view, then
/// plays an effect that depends on ui_type. A ui_type 1 flag that reached a higher state also opens
/// FlagGainMediator. On failure, only ui_type 1 flags play a failure effect.
/// </summary>
public class UpgradeArmyFlagRespReceive : BaseReceive
{
    protected override void ProcessDataSuccess(BaseMessageVo baseMessageVo)
    {
        UpgradeArmyFlagRespMessageVo upgradeArmyFlagRespMessageVo = baseMessageVo as UpgradeArmyFlagRespMessageVo;
        if (upgradeArmyFlagRespMessageVo.flag == null)
        {
            LogUtil.LogError_sys("军功实体强化升级数据为null", false);
            return;
        }

        ResourceData.Ins.UpdateResource(upgradeArmyFlagRespMessageVo.res);//资源数据更新

        //强化升级之前等级
        int oldLevel = 0;
        // Must be read before UpdateArmyFlag, which overwrites the cached flagConfigId.
        FlagVo cacheflagVo = FlagData.Ins.GetFlagVo(upgradeArmyFlagRespMessageVo.flag.flagConfigId / 10000);
        if (cacheflagVo != null)
        {
            // Holds group * 100 + state, e.g. 7010209 gives 70102; a flag with no cached entry
            // leaves 0.
            oldLevel = cacheflagVo.flagConfigId / 100;
        }

        FlagData.Ins.UpdateArmyFlag(upgradeArmyFlagRespMessageVo.flag);//军功实体强化升级数据

        if (upgradeArmyFlagRespMessageVo.succeed == true)
        {
            StrategicsData.Ins.UpdateGlobalProperty(upgradeArmyFlagRespMessageVo.props);//更新总览附加属性
            if (upgradeArmyFlagRespMessageVo.role != null)
            {
                RoleData.Ins.UpdateCurRole(upgradeArmyFlagRespMessageVo.role);//当前武将数据
                // A role change notifies the change listeners in the same way the change response
                // does.
                FlagData.Ins.RefreshChangeArmyFlag();
            }
            GeneralData.Ins.UpdateTeamFighting(true);//武将战斗力数据
            //主界面更换显示
            int curStateId = FlagData.Ins.GetStateByFlagConfigId(upgradeArmyFlagRespMessageVo.flag.flagConfigId);
            MediatorManager.Ins.GetBaseMediator<FlagMediator>().ShowSelectFlagUI(curStateId);

            FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(upgradeArmyFlagRespMessageVo.flag.flagConfigId);
            if (flagConfigVo != null)
            {
                //强化特效显示
                if (flagConfigVo.ui_type == 1)
                {
                    MediatorManager.Ins.GetBaseMediator<FlagMediator>().ShowEffect("junqiqianghuachenggong");
                    // Only a change of state opens the gain popup: 7010209 to 7010300 goes from
                    // 70102 to 70103, while 7010205 to 7010206 stays at 70102. A flag with no
                    // cached entry always passes because oldLevel is 0.
                    if (upgradeArmyFlagRespMessageVo.flag.flagConfigId / 100 > oldLevel)
                    {
                        MediatorManager.Ins.GetBaseMediator<FlagGainMediator>().ShowUI(upgradeArmyFlagRespMessageVo.flag.flagConfigId);
                    }
                }
                else
                {
                    MediatorManager.Ins.GetBaseMediator<FlagMediator>().ShowEffect("junqishenjichenggong");
                }
            }
        }
        else
        {
            FlagConfigVo flagConfigVo = ConfigManager.Ins.Get<FlagConfigVo>(upgradeArmyFlagRespMessageVo.flag.flagConfigId);
            if (flagConfigVo != null && flagConfigVo.ui_type == 1)
            {
                MediatorManager.Ins.GetBaseMediator<FlagMediator>().ShowEffect("junqiqianghuashibai");
            }
        }
    }
}
