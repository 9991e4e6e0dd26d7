/*
 * Holds client state for instances. This covers a view object per instance type, the selected type
 * and its four level ids, the team general slots, battle timing and result, and the current level
 * and type. Send methods post requests through NetManager. Update methods take incoming data,
 * merge it into the dictionaries, set fields and fire the Action delegates that mediators
 * subscribe to. Reset clears the delegates and most of the state.
 */
using System;
using System.Collections.Generic;

public class InstanceData:BaseData
{
    /// <summary>
    /// 更新副本类型数据
    /// </summary>
    public Action<int> UpdateInstanceTypeDelegate;
    /// <summary>
    /// 显示出来的武将
    /// </summary>
    public Action<int> UpdateInsGeneralDelegate;
    /// <summary>
    /// 隐藏的武将
    /// </summary>
    public Action<int> UpdateHideInsGeneralDelegate;
    /// <summary>
    /// 副本队伍武将变化
    /// </summary>
    public Action UpdateInstanceTeamChangeDelegate;
    /// <summary>
    /// Resolved through DataManager on every access.
    /// </summary>
    public static InstanceData Ins
    {
        get
        {
           return DataManager.Ins.GetBaseData<InstanceData>();
        }
    }
    /// <summary>
    /// 自定义副本数据
    /// </summary>
    public Dictionary<int, InstanceTypeVo> dicInstanceType_Vo = new Dictionary<int, InstanceTypeVo>();
    /// <summary>
    /// 副本等级列表
    /// </summary>
    public List<int> insIdList = new List<int>();
    /// <summary>
    /// 副本选中的武将
    /// </summary>
    public Dictionary<int, GeneralVo> dicInsGeneral_Vo = new Dictionary<int, GeneralVo>();
    /// <summary>
    /// 副本选中的副本类型
    /// </summary>
    public int selectInsType = 0;
    /// <summary>
    /// 副本队伍中选中的武将 索引
    /// </summary>
    public int curSelectInsGeneralIndex = 0;
    public int curInsId = 0;
    /// <summary>
    /// 是否开始记录战斗时间
    /// </summary>
    public bool isStartCountDownTime = false;
    /// <summary>
    /// 记录开始时间
    /// </summary>
    public DateTime startDateTime;
    /// <summary>
    /// 战斗是否胜利
    /// </summary>
    public bool isWin;
    /// <summary>
    /// 战斗结算获得列表
    /// </summary>
    public List<ShowItemMessageVo> itemRewardList;
    /// <summary>
    /// 战斗结算额外获得
    /// </summary>
    public List<ShowItemMessageVo> itemExtraRewardList;
    /// <summary>
    /// Both are written by UpdateDuplicateNextLevelNotify. InstanceLevelMediator reads CurLevel for
    /// its text and CurType in its Update.
    /// </summary>
    public int CurLevel = 0;
    public int CurType = 0;
    /// <summary>
    /// Replaced as a whole by UpdateInstanceTeamChange, never changed in place.
    /// </summary>
    public int[] teamInstanceBattle = new int[0];

    public void SendGetDupInfosReq()
    {
        GetDupInfosReqSendVo vo = new GetDupInfosReqSendVo();
        NetManager.Ins.SendSocket(vo);
    }

    public void SendDupSceneEnterFinishUPNotify()
    {
        DupSceneEnterFinishUPNotifySendVo vo = new DupSceneEnterFinishUPNotifySendVo();
        NetManager.Ins.SendSocket(vo);
    }

    public void SendGetDupTeamReq()
    {
        GetDupTeamReqSendVo vo = new GetDupTeamReqSendVo();
        NetManager.Ins.SendSocket(vo);
    }

    public void SendSetDupTeamReq(int index, int generalType)
    {
        SetDupTeamReqSendVo vo = new SetDupTeamReqSendVo();
        vo.index = index;
        vo.generalType = generalType;
        NetManager.Ins.SendSocket(vo);
    }

    public void SendFastSetDupTeamReq()
    {
        FastSetDupTeamReqSendVo vo = new FastSetDupTeamReqSendVo();
        NetManager.Ins.SendSocket(vo);
    }

    public void SendChangedTeamIndexReq(int index1, int index2)
    {
        ChangedTeamIndexReqSendVo vo = new ChangedTeamIndexReqSendVo();
        vo.index1 = index1;
        vo.index2 = index2;
        NetManager.Ins.SendSocket(vo);
    }

    public void SendPurchaseDupReq(int dupType)
    {
        PurchaseDupReqSendVo vo = new PurchaseDupReqSendVo();
        vo.dupType = dupType;
        NetManager.Ins.SendSocket(vo);
    }

    /// <summary>
    /// 初始化副本类型显示数据
    /// </summary>
    public void InitRefreshDicInstanceDate()
    {
        // Seeds types 3 to 8 that have a config row with a placeholder built from Init(i, 0). An
        // existing entry is kept, so data already merged from the server is never overwritten.
        for(int i=3;i<=8;i++)
        {
            InstanceTypeConfigVo vo = ConfigManager.Ins.Get<InstanceTypeConfigVo>(i);
            if(vo!=null)
            {
                DupInfoMessageVo dupInfoMessageVo = new DupInfoMessageVo();
                dupInfoMessageVo.Init(i,0);
                InstanceTypeVo messageVo=new InstanceTypeVo(i,dupInfoMessageVo);
                if(!dicInstanceType_Vo.ContainsKey(i))
                {
                    dicInstanceType_Vo.Add(i,messageVo);
                }
            }
        }
    }

    /// <summary>
    /// 更新副本中默认的武将
    /// </summary>
    public void UpdateInstanceGeneral(int[] teamArr)
    {
        // The array position becomes the slot index.
        for(int i=0;i<teamArr.Length;i++)
        {
            UpdateInstanceGeneral(i, teamArr[i]);
        }
    }

    public GeneralVo UpdateInstanceGeneral(int index, int generalType)
    {
        // Type 0 marks an empty slot. The hide delegate fires first, and the method returns null
        // if GeneralData has no general for the type.
        if (generalType == 0 && UpdateHideInsGeneralDelegate != null)
            UpdateHideInsGeneralDelegate(index);
        var generalVo = GeneralData.Ins.GetGeneral(generalType);
        if (generalVo == null)
            return null;

        var writeIndex = index;
        // An existing slot keeps its GeneralVo object. Only its messageVo is merged or assigned.
        if (dicInsGeneral_Vo.ContainsKey(writeIndex))
        {
            if (dicInsGeneral_Vo[writeIndex].messageVo != null)
            {
                dicInsGeneral_Vo[writeIndex].messageVo.UpdateData(generalVo.messageVo);

            }
            else
            {
                dicInsGeneral_Vo[writeIndex].messageVo = generalVo.messageVo;
            }
        }
        else
        {
            GeneralVo messageVo = new GeneralVo(generalType, generalVo.messageVo);
            dicInsGeneral_Vo.Add(writeIndex, messageVo);
        }
        dicInsGeneral_Vo[writeIndex].type = generalVo.type;
        // The id is derived from the type. For example, type 12 gives 1200.
        dicInsGeneral_Vo[writeIndex].id = generalVo.type * 100;
        dicInsGeneral_Vo[writeIndex].configVo = generalVo.configVo;
        if (UpdateInsGeneralDelegate != null)
        {
            UpdateInsGeneralDelegate(writeIndex);
        }
        return dicInsGeneral_Vo[writeIndex];
    }
    /// <summary>
    /// 更新副本类型数据
    /// </summary>
    public InstanceTypeVo UpdateInstanceType(DupInfoMessageVo dupInfoMessageVo)
    {
        // Null input returns null and fires no delegate.
        if (dupInfoMessageVo == null)
            return null;
        var id = dupInfoMessageVo.dupType;
        if (dicInstanceType_Vo.ContainsKey(id))
        {
            if (dicInstanceType_Vo[id].messageVo != null)
            {
                dicInstanceType_Vo[id].messageVo.UpdateData(dupInfoMessageVo);
            }
            else
            {
                dicInstanceType_Vo[id].messageVo = dupInfoMessageVo;
            }
        }
        else
        {
            var instanceTypeVo = new InstanceTypeVo(id, dupInfoMessageVo);
            dicInstanceType_Vo.Add(id, instanceTypeVo);
        }
        // UpdateInfo runs after the merge and before the delegate, so listeners see the refreshed
        // entry.
        dicInstanceType_Vo[id].UpdateInfo();
        if (UpdateInstanceTypeDelegate != null)
        {
            UpdateInstanceTypeDelegate(id);
        }
        return dicInstanceType_Vo[id];
        
    }    
    /// <summary>
    /// 更新副本类型数据
    /// </summary>
    public void UpdateInstanceType(List<DupInfoMessageVo> DupInfoList)
    {
        // Each entry goes through the single-item overload, so the delegate fires once per entry.
        foreach (var item in DupInfoList)
        {
            UpdateInstanceType(item);
        }
    }

    public List<InstanceTypeVo> GetInstanceTypeList()
    {
        var instanceTypeVoList = new List<InstanceTypeVo>();
        foreach (var instanceTypeVo in dicInstanceType_Vo.Values)
        {
            instanceTypeVoList.Add(instanceTypeVo);
        }
        // Sorted with InstanceTypeVo's default comparison.
        instanceTypeVoList.Sort();
        return instanceTypeVoList;
    }

    public List<int> GetInstanceList(int insType)
    {
        // Side effect: this records the selected type and replaces insIdList, which
        // InstanceDetailMediator reads.
        selectInsType = insType;
        List<int> curIdList = new List<int>();
        var vo = ConfigManager.Ins.Get<CurConfigConfigVo>(3200);
        RoleMessageVo messageVo = RoleData.Ins.GetCurRole();
        if(vo!=null&&messageVo!=null)
        {
            // The level stage is the role level divided by config parameter 3200, rounded up. For
            // example, level 35 with parameter 10 gives 3.5, which rounds up to 4. The id for type
            // 4 and level i=2 is then 400000 + 40000 + 2000 + 4 = 442004. If the config row or the
            // role is missing, the list stays empty.
            var levelStage = (int)Math.Ceiling(RoleData.Ins.GetCurRole().level / float.Parse(vo.parameter));
            for (int i = 1; i <=4; i++)
            {
                int curID = 400000 + insType * 10000 + i * 1000 + levelStage;
                curIdList.Add(curID);
            }
        }
        this.insIdList = curIdList;
        return curIdList;
    }


    public List<GeneralVo> GetInsGeneralList()
    {
        List<GeneralVo> curId = new List<GeneralVo>();
        foreach (var item in dicInsGeneral_Vo.Values)
        {
            curId.Add(item);
        }
        return curId;
    }

    public override void Reset()
    {
        UpdateInstanceTypeDelegate = null;
        UpdateInsGeneralDelegate = null;
        UpdateHideInsGeneralDelegate = null;
        UpdateInstanceTeamChangeDelegate = null;
        dicInstanceType_Vo.Clear();
        insIdList.Clear();
        dicInsGeneral_Vo.Clear();
        selectInsType = 0;
        curSelectInsGeneralIndex = 0;
        curInsId = 0;
        isStartCountDownTime = false;
        CurType = 0;
    }

    public void UpdateBattleResult(bool isWin, List<ShowItemMessageVo> itemRewardList,ESceneType type=ESceneType.instance, List<ShowItemMessageVo> itemExtraRewardList=null)
    {
        // The results are stored before the result window opens, so that window can read them.
        this.isWin = isWin;
        this.itemRewardList = itemRewardList;
        if (itemExtraRewardList != null)
        {
            this.itemExtraRewardList = itemExtraRewardList;
        }
        else
        {
            this.itemExtraRewardList = new List<ShowItemMessageVo>();//空表示不显示额外奖励
        }
        // The battle timer set by UpdateGetDupSceneLevelStartTime stops here.
        isStartCountDownTime = false;
        if (type == ESceneType.threeKindomsWar)
        {
            var isDef = ThreeKindomsWarData.Ins.IsDefendWar();
            // True when the defend flag and the win flag differ: the attacker won or the defender
            // lost. The defending wall's hp is then set to 0.
            if ((!isDef && isWin) || (isDef && !isWin))
            {
                BattleMgr.Ins.defCityWall?.SetHp(ECreatureAttributeBound.Value, 0);
                Singleton<MapManager>.Ins.defultWall.RefreshWallView(0);
            }
        }
        if(type==ESceneType.instance)
        {
            // For instances, type 4 on a loss or type 5 on a win also zeroes the wall.
            if((selectInsType==4&&!isWin)||(selectInsType==5&&isWin))
            {
                BattleMgr.Ins.defCityWall?.SetHp(ECreatureAttributeBound.Value, 0);
                Singleton<MapManager>.Ins.defultWall.RefreshWallView(0);
            }
        }
        MediatorManager.Ins.GetBaseMediator<InstanceBattleResultMediator>().OpenUIByBattleType(type);
    }
    
    /// <summary>
    /// 更新副本队伍的变化
    /// </summary>
    public void UpdateInstanceTeamChange(int[] team)
    {
        this.teamInstanceBattle = team;
        if (this.UpdateInstanceTeamChangeDelegate != null)
            UpdateInstanceTeamChangeDelegate();
    }
    
    /// <summary>
    /// 副本通关下一关通知,战斗胜利下一关
    /// </summary>
    public void UpdateDuplicateNextLevelNotify(int level,int type)
    {
        // Type 0 only records the level. Type 1 also stores the type, stops the timer and reopens
        // the level banner when the battle window is open.
        if (type == 0)
        {
            CurLevel = level;
        }
        else if (type == 1)
        {
            CurLevel = level;
            CurType = type;
            isStartCountDownTime = false;
            if (MediatorManager.Ins.GetBaseMediator<BattleMediator>().IsOpen)
                MediatorManager.Ins.GetBaseMediator<InstanceLevelMediator>().Open();
        }
    }

    /// <summary>
    /// 副本剩余怪物数量
    /// </summary>
    /// <param name="remainNum"></param>
    /// <param name="totalNum"></param>
    public void UpdateDupMonsterRemaing(int remainNum,int totalNum)
    {
        // If no BattleMediator is returned, the counts are dropped.
        var mediator = MediatorManager.Ins.GetBaseMediator<BattleMediator>();
        if(mediator!=null)
        {
            mediator.RefreshRemainMonsterNum(remainNum, totalNum);
        }
    }
    
    /// <summary>
    /// 获取副本开始战斗时间
    /// </summary>
    public void UpdateGetDupSceneLevelStartTime(DateTime time)
    {
        // Setting the flag marks the timer as running. UpdateBattleResult and the type 1
        // next-level notify clear it.
        startDateTime = time;
        isStartCountDownTime = true;
    }

    public int GetVipFreeNum(int insType)
    {
        int freeInsNum = 0;
        RoleMessageVo curRole = RoleData.Ins.GetCurRole();
        if (curRole == null) return 0;
        var vipVo = ConfigManager.Ins.Get<VipConfigVo>(curRole.vipLevel);
        if (vipVo == null) return 0;
        // This config row only gates the result: when it is missing, 0 is returned, but its value
        // is not used.
        var helpVo = ConfigManager.Ins.Get<CurConfigConfigVo>(3223);
        if (helpVo == null) return 0;
        // Takes the first '|' field of the VIP row's column for types 3 to 6. For example, "3|5"
        // gives 3. Any other type gives 0.
        if (insType == 3)
        {
            freeInsNum = GameUtil.IntParse(vipVo.fb3_num.Split('|')[0]);
        }
        else if (insType == 4)
        {
            freeInsNum = GameUtil.IntParse(vipVo.fb4_num.Split('|')[0]);
        }
        else if (insType == 5)
        {
            freeInsNum = GameUtil.IntParse(vipVo.fb5_num.Split('|')[0]);
        }
        else if (insType == 6)
        {
            freeInsNum = GameUtil.IntParse(vipVo.fb6_num.Split('|')[0]);
        }
        return freeInsNum;
    }
}
