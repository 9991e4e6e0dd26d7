/*
 * Keeps the client copy of the fief production buildings, keyed by production id, and sends the
 * related socket requests (list, build, cancel, collect, flag and ore refresh). Server item lists
 * are merged in through UpdateFiefBuilding. InitFiefBuildingData then adds a NoOpen placeholder
 * for every configured building the server did not send, and CheckOpenLevel sets each building's
 * open state from the role level. Delegates and direct calls into FiefBuildingMediator push
 * changes to the UI. The count, queue-limit and resource helpers read the role held by RoleData.
 */
using System;
using System.Collections.Generic;

public class FiefBuildingData : BaseData
{
    /// <summary>
    /// Keyed by productionId. Each entry's messageVo holds the server state that the counting,
    /// countdown and red-point code reads.
    /// </summary>
    public Dictionary<int, FiefBuildingVo> dicNDItem_Vo = new Dictionary<int, FiefBuildingVo>();

    /// <summary>
    /// Raised with the productionId of every building merged by UpdateFiefBuilding, before that
    /// building's UpdateInfo runs. FiefBuildingMediator subscribes in FirstOpen.
    /// </summary>
    public Action<int> UpdateFiefBuildingDelegate;
    public Action UpdateIronDateDelegate;
    public Action UpdateTackManorInfoDelegate;
    public Action UpdateFiefBtnShowDelegate;

    public static FiefBuildingData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<FiefBuildingData>();
        }
    }

    /// <summary>
    /// 获取农业信息
    /// </summary>
    public void SendGetNDItems()
    {
        GetNDItemsSendVo sendVo = new GetNDItemsSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// 建造
    /// </summary>
    public void SendNDConstract(int itemId)
    {
        NDConstractSendVo sendVo = new NDConstractSendVo();
        sendVo.itemId = itemId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// 取消建造
    /// </summary>
    public void SendCancelNDConstract(int proId)
    {
        CancelNDConstractSendVo sendVo = new CancelNDConstractSendVo();
        sendVo.proId = proId;
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// 建造领取奖励
    /// </summary>
    public void SendReciveNDAward(int itemid)
    {
        ReciveNDAwardSendVo sendVo = new ReciveNDAwardSendVo();
        sendVo.itemid = itemid;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendTackManor(int cityId)
    {
        TackManorSendVo sendVo = new TackManorSendVo();
        sendVo.cityId = cityId;
        NetManager.Ins.SendSocket(sendVo);
    }

    public void SendRefreshInroReq()
    {
        RefreshInroReqSendVo sendVo = new RefreshInroReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Empties the building table and clears only the flag-info and button-show delegates.
    /// UpdateFiefBuildingDelegate and UpdateIronDateDelegate keep their subscribers.
    /// </summary>
    public override void Reset()
    {
        this.dicNDItem_Vo.Clear();
        UpdateTackManorInfoDelegate = null;
        UpdateFiefBtnShowDelegate = null;
    }

    /// <summary>
    /// 修改战旗存在时间信息
    /// </summary>
    public void UpdateTackManorInfo()
    {
        if (UpdateTackManorInfoDelegate != null)
        {
            UpdateTackManorInfoDelegate();
        }
    }

    /// <summary>
    /// 初始化农业产出信息
    /// </summary>
    /// <param name="items">Items.</param>
    public void InitFiefBuildingData(List<NDItemMessageVo> items)
    {
        // Server items go in first so that the ContainsKey check below does not add placeholders
        // over them.
        UpdateFiefBuilding(items);
        List<ProductionConfigVo> configVo = ConfigManager.Ins.GetList<ProductionConfigVo>();
        if (configVo != null)
        {
            for (int i = 0; i < configVo.Count; i++)
            {
                // The placeholder starts as NoOpen. It is only stored when the server sent nothing
                // for this id.
                NDItemMessageVo tempBuildItemMessageVo = new NDItemMessageVo(configVo[i].id, -1, (int)BuildingState.NoOpen);  
                if (!dicNDItem_Vo.ContainsKey(configVo[i].id))
                {
                    FiefBuildingVo fiefBuildingVo = new FiefBuildingVo(configVo[i].id, tempBuildItemMessageVo);
                    dicNDItem_Vo.Add(configVo[i].id, fiefBuildingVo);
                }
            }
        }

        // Runs after both passes, so every configured building has a messageVo when the level
        // check runs.
        CheckOpenLevel();

    }

    /// <summary>
    /// 检测等级
    /// </summary>
    public void CheckOpenLevel()
    {
        // The list is a new sorted list, but it holds the same FiefBuildingVo objects as the
        // dictionary, so the state changes below are made on the stored data.
        List<FiefBuildingVo> buildingList = GetFiefBuildingList();
        for (int i = 0; i < buildingList.Count; i++)
        {
            if (buildingList[i].messageVo != null)
            {
                // With no current role, or a role below the config level, the state is forced to
                // NoOpen whatever the server sent. For example, a config level of 10 and role
                // level 9 gives NoOpen.
                if (RoleData.Ins.GetCurRole() == null || RoleData.Ins.GetCurRole().level < buildingList[i].configVo.level)
                {
                    buildingList[i].messageVo.state = (int)BuildingState.NoOpen;
                }
                else
                {
                    // Only NoOpen moves to Normal once the level is met. Building or Confirm
                    // states stay, and the mediator, if it exists, redraws just that item.
                    if (buildingList[i].messageVo.state == (int)BuildingState.NoOpen)
                    {
                        buildingList[i].messageVo.state = (int)BuildingState.Normal;
                        FiefBuildingMediator Med = MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>();
                        if (Med != null)
                        {
                            Med.RefreshItem(buildingList[i].itemId);
                        }
                    }
                }
            }
        }
    }

    public void UpdateFiefBuilding(List<NDItemMessageVo> NDItemMessageVoList)
    {
        foreach (NDItemMessageVo nDItemMessageVo in NDItemMessageVoList)
        {
            UpdateFiefBuilding(nDItemMessageVo);
        }
    }

    /// <summary>
    /// 更新建筑状态
    /// </summary>
    /// <param name="buildItemMessageVo">Build item message vo.</param>
    public FiefBuildingVo UpdateFiefBuilding(NDItemMessageVo buildItemMessageVo)
    {
        if (buildItemMessageVo == null)
        {
            return null;
        }

        // The server's productionId is the dictionary key, so an id not in config still gets an
        // entry through the else branch.
        int itemID = buildItemMessageVo.productionId;
        if (this.dicNDItem_Vo.ContainsKey(itemID))
        {
            // An existing messageVo is updated in place with UpdateData, so other code holding
            // that object sees the new values. Only a missing one is replaced.
            if (this.dicNDItem_Vo[itemID].messageVo != null)
            {
                this.dicNDItem_Vo[itemID].messageVo.UpdateData(buildItemMessageVo);
            }
            else
            {
                this.dicNDItem_Vo[itemID].messageVo = buildItemMessageVo;
            }
        }
        else
        {
            FiefBuildingVo buildVo = new FiefBuildingVo(itemID, buildItemMessageVo);
            this.dicNDItem_Vo.Add(itemID, buildVo);
        }

        // The delegate fires before UpdateInfo, so subscribers read the new messageVo before the
        // vo's derived info is refreshed.
        if (UpdateFiefBuildingDelegate != null)
            UpdateFiefBuildingDelegate(itemID);

        this.dicNDItem_Vo[itemID].UpdateInfo();
        // RefreshSelectItemID returns at once when the panel is closed, so this call is cheap
        // outside the fief window.
        MediatorManager.Ins.GetBaseMediator<FiefBuildingMediator>().RefreshSelectItemID();
        return this.dicNDItem_Vo[itemID];
    }

    /// <summary>
    /// 获取农田信息
    /// </summary>
    /// <returns>The build state number.</returns>
    public int GetBuildingStateNum()
    {
        int tempNum = 0;
        foreach (FiefBuildingVo buildingVo in this.dicNDItem_Vo.Values)
        {
            // Counts buildings in Building or Confirm, that is, the used build-queue slots shown
            // against GetMaxBuildNum.
            if (buildingVo.messageVo != null && (buildingVo.messageVo.state == (int)BuildingState.Building
                                                 || buildingVo.messageVo.state == (int)BuildingState.Confirm))
            {
                tempNum++;
            }
        }

        return tempNum;
    }

    /// <summary>
    /// 获取最大农田数量，根据玩家等级
    /// </summary>
    public int? GetMaxBuildNum()
    {
        // Stays null when there is no current role, and the caller then leaves the queue label
        // unchanged.
        int? maxBuildNum = null;

        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if (roleMessageVo != null)
        {
            // The parameter holds two ';'-separated level thresholds.
            string[] str = ConfigManager.Ins.Get<CurConfigConfigVo>(2001).parameter.Split(';');
            int curLevel = roleMessageVo.level;
            // For example, a parameter of "20;40" gives 3 at level 40 or more, 2 for levels 20 to
            // 39, and 1 below 20. A parameter with a single part always gives 1.
            if (str.Length > 1 && curLevel >= GameUtil.IntParse(str[1]))
            {
                maxBuildNum = 3;
            }
            else if (str.Length > 1 && curLevel >= GameUtil.IntParse(str[0]) && curLevel < GameUtil.IntParse(str[1]))
            {
                maxBuildNum = 2;
            }
            else
            {
                maxBuildNum = 1;
            }
        }

        return maxBuildNum;
    }

    /// <summary>
    /// 建造农田需要铁矿石、粮草是否充足，如果不充足也就是造不了该农田
    /// </summary>
    /// <returns>The enough resources to build.</returns>
    /// <param name="curSelectBuildItemID">Cur select build item I.</param>
    public BuildEnoughResources? IsEnoughResourcesToBuild(int curSelectBuildItemID)
    {
        BuildEnoughResources? isEnough = null;

        // need_num is '|'-separated: the first value is the ore cost and an optional second value
        // is the food cost.
        string[] str = ConfigManager.Ins.Get<ProductionConfigVo>(curSelectBuildItemID).need_num.Split('|');
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        // With only an ore cost, the result is Enough or LackIron.
        if (str.Length == 1)
        {
            if (roleMessageVo.ironOre >= GameUtil.IntParse(str[0]))
            {
                isEnough = BuildEnoughResources.Enough;
            }
            else
            {
                isEnough = BuildEnoughResources.LackIron;
            }
        }
        else if (str.Length == 2)
        {
            // For example, need_num "50|30" with ore 60 and food 20 gives LackFood. Ore 40 and
            // food 20 gives LackFoodAndIron, and ore 40 with food 30 gives LackIron.
            if (roleMessageVo.ironOre >= GameUtil.IntParse(str[0])
                && roleMessageVo.food >= GameUtil.IntParse(str[1]))
            {
                isEnough = BuildEnoughResources.Enough;
            }
            else if (roleMessageVo.ironOre < GameUtil.IntParse(str[0]) && roleMessageVo.food < GameUtil.IntParse(str[1]))
            {
                isEnough = BuildEnoughResources.LackFoodAndIron;
            }
            else if (roleMessageVo.food < GameUtil.IntParse(str[1]))
            {
                isEnough = BuildEnoughResources.LackFood;
            }
            else
            {
                isEnough = BuildEnoughResources.LackIron;
            }
        }

        // A need_num with three or more parts matches neither branch and returns null.
        return isEnough;
    }

    public void UpdateCountDownTime()
    {
        foreach (FiefBuildingVo buildingVo in this.dicNDItem_Vo.Values)
        {
            // Only buildings in the Building state have a running countdown to refresh.
            if (buildingVo.messageVo != null && buildingVo.messageVo.state == (int)BuildingState.Building)
            {
                buildingVo.UpdateInfo();
            }
        }
    }

    /// <summary>
    /// 更新铁矿石信息
    /// </summary>
    /// <param name="role">Role.</param>
    public void UpdateIronDate(RoleMessageVo role)
    {
        // The role is stored before the delegate fires, so handlers such as the mediator's
        // RefreshIronNum read the new ore value.
        RoleData.Ins.UpdateCurRole(role);
        if (UpdateIronDateDelegate != null)
            UpdateIronDateDelegate();
    }

    /// <summary>
    /// 获取建筑物
    /// </summary>
    /// <returns>The fief building vo.</returns>
    /// <param name="id">Identifier.</param>
    public FiefBuildingVo GetFiefBuildingVo(int id)
    {
        if (this.dicNDItem_Vo.ContainsKey(id))
            return this.dicNDItem_Vo[id];
        // Logs the missing id and returns null. Callers such as GetMaxStonePos check for null.
        LogUtil.Log_sl("GetFiefBuildingVo Error : " + id);
        return null;
    }

    public List<FiefBuildingVo> GetFiefBuildingList()
    {
        List<FiefBuildingVo> list = new List<FiefBuildingVo>();
        foreach (FiefBuildingVo vo in dicNDItem_Vo.Values)
        {
            list.Add(vo);
        }
        // Order comes from SortUtil. The mediator uses list[0] as its default selection.
        SortUtil.Sort(list);
        return list;
    }
}
