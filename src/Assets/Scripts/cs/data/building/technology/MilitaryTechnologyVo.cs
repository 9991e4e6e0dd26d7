/// <summary>
/// Holds one military technology type's current config id, level, highest config level and lock
/// state; CheckUnlock recomputes the lock state from the military building, matching technologyList
/// ids by id / 100 and reading the required level from extendBuildingLevelList at the same index.
/// </summary>
public class MilitaryTechnologyVo{

    public int type;
    public int id;
    public int level;
    public int maxLevel;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool isUnlock;

    public int unlockLevel;

    public MilitaryTechnologyVo()
    {
        
    }

    public void CheckUnlock()
    {
        // Both fields are cleared first, so a missing building or an unmatched type leaves the
        // technology locked with unlockLevel 0.
        isUnlock = false;
        unlockLevel = 0;
        BuildingVo buildingVo = BuildingData.Ins.GetBuilding((int)EBuildingType.military);
        if (buildingVo != null && buildingVo.configVo != null)
        {
            for (int i = 0; i < buildingVo.configVo.technologyList.Count; i++)
            {
                int techId = buildingVo.configVo.technologyList[i];
                int militaryTechType = techId / 100;
                if (militaryTechType == type)
                {
                    unlockLevel = buildingVo.configVo.extendBuildingLevelList[i];
                    if (buildingVo.level >= unlockLevel)
                    {
                        isUnlock = true;
                    }
                    break;
                } 
            }
        }  
    }
}
