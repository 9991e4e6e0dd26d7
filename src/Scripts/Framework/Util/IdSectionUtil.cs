/*
 * Maps a numeric id to its config table by million-sized range. GetConfigVo checks the bounds from
 * highest to lowest, and each bound is exclusive. For example, 3500000 is above 3000000 and
 * resolves to EquipConfigVo, while exactly 3000000 fails that test and resolves to LeaderConfigVo.
 * Ids of 1000000 or less return null.
 */
using UnityEngine;

 

public class IdSectionUtil : Singleton<IdSectionUtil>
{
 

    /// <summary>
    /// 通过id获取配置表
    /// </summary>
    internal BaseConfigVo GetConfigVo(int id)
    {
        if (id > 9000000)
        {
            return ConfigManager.Ins.Get<GrainPrintingConfigVo>(id);
        }
        else if (id > 7000000)
        {
            return ConfigManager.Ins.Get<FlagConfigVo>(id);
        }
        else if (id > 6000000)
        {
            return ConfigManager.Ins.Get<CityWallConfigVo>(id);
        }
        else if (id > 5000000)
        {
            return ConfigManager.Ins.Get<MonsterConfigVo>(id);
        }
        else if (id > 4000000)
        {
            return ConfigManager.Ins.Get<GemConfigVo>(id);
        }
        else if (id > 3000000)
        {
            return ConfigManager.Ins.Get<EquipConfigVo>(id);
        }
        else if (id > 2000000)
        {
            return ConfigManager.Ins.Get<LeaderConfigVo>(id);
        }
        else if (id > 1000000)
        {
            return ConfigManager.Ins.Get<ItemConfigVo>(id);
        }

        return null;
    }
}
