/*
 * Holds the client's current conquest state and turns each server update into events for the
 * conquest window. GetConquerDataRsp feeds UpdateCurConquerMsg, which stores the first message and
 * merges later ones, raising a conquered, new-round or city-list event. GetConquerRewardRsp calls
 * OnGetRewardsBack after SendGetRewardsReq. Init reads the world-conquest rewards and the required
 * world level from configuration, and Reset drops all listeners and the stored message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 征服活动数据
/// </summary>
public class ConquerData : BaseData
{
    public ConquerMessageVo curConquerMessageVo;

    /// <summary>
    /// Listeners are added by ConquerMediator.FirstOpen and cleared by Reset.
    /// </summary>
    public Action OnGetRewards;
    public Action OnANewSheave;
    public Action<bool> OnConquered;
    public Action<List<int>> OnUpdateCitys;

    public Action RefreshRedPoint;

    public int conquerNeedWorldLevel;

    public ItemSimpleInfo[] conquerWordRewards;
    public static new ConquerData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<ConquerData>();
        }
    }

    public override void Reset()
    {
        OnGetRewards = null;
        OnANewSheave = null;
        OnConquered = null;
        OnUpdateCitys = null;

        RefreshRedPoint = null;
        //the last role's conquest goes with it (the next sign-in's player data brings its own)
        curConquerMessageVo = null;
    }
    public override void Init()
    {
        // Config 3701 holds id|num pairs separated by ';'. Each pair needs both parts, or
        // int.Parse or the index throws.
        string cityString = Singleton<CurConfigManager>.Ins.GetCurCurConfigValue(3701);
        string[] splits = cityString.Trim().Split(';');
        conquerWordRewards = new ItemSimpleInfo[splits.Length];
        string[] vo;
        for (int i = 0; i < splits.Length; i++)
        {
            vo = splits[i].Split('|');
            conquerWordRewards[i].id = int.Parse(vo[0]);
            conquerWordRewards[i].num = int.Parse(vo[1]);
        }

        conquerNeedWorldLevel = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(3702);
    }

    /// <summary>
    /// 发送领取奖励请求
    /// </summary>
    public void SendGetRewardsReq()
    {
        GetConquerRewardReq req = new GetConquerRewardReq();
        NetManager.Ins.SendSocket(req);
    }

    /// <summary>
    /// 领取奖励成功回调
    /// </summary>
    public void OnGetRewardsBack()
    {
        if (OnGetRewards != null)
        {
            OnGetRewards();
        }
    }

    public void UpdateCurConquerMsg(ConquerMessageVo vo)
    {
        // The first message is stored as-is and raises no change event besides the red-point
        // refresh.
        if (curConquerMessageVo == null)
        {
            curConquerMessageVo = vo;
        }
        else
        {
            // Measured against the stored list before UpdateData runs. Only growth counts, so
            // going from 2 to 3 cities fires OnUpdateCitys while 3 to 3 with different ids does
            // not.
            bool isConqueredCitysChange = vo.conqueredCitys.Count > curConquerMessageVo.conqueredCitys.Count;

            // Checked in order: a switch from not conquered to conquered wins over a higher
            // inning, and each message raises at most one of these two events.
            if (!curConquerMessageVo.conquered && vo.conquered)//被征服
            {
                curConquerMessageVo.UpdateData(vo);
                if (OnConquered != null)
                {
                    OnConquered(vo.conquerworld);
                }
            }
            else if (vo.inning > curConquerMessageVo.inning)//新一轮征服
            {
                curConquerMessageVo.UpdateData(vo);
                if (OnANewSheave != null)
                {
                    OnANewSheave();
                }
            }
            else//刷新 过路军队征服了城市
            {
                curConquerMessageVo.UpdateData(vo);
            }

            if (isConqueredCitysChange)
            {
                if (OnUpdateCitys != null)
                {
                    OnUpdateCitys(vo.conqueredCitys);
                }
            }
        }

        if (RefreshRedPoint != null)
        {
            RefreshRedPoint();
        }
    }

    /// <summary>
    /// 我是否可以被征服
    /// </summary>
    /// <returns></returns>
    public bool IsToBeConquered(int cityID)
    {
        if (curConquerMessageVo == null)
        {
            return false;
        }

        if (curConquerMessageVo.inning < 1) //未开始征服
        {
            return false;
        }

        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo == null)
        {
            return false;
        }

        TownVo townVo = WorldData.Ins.GetTownVo(cityID);
        if (townVo == null || townVo.messageVo == null)
        {
            return false;
        }

        int[] citys = ConfigManager.Ins.Get<ConquerConfigVo>(curConquerMessageVo.oblastid).citys;
        for (int i = 0; i < citys.Length; i++)
        {
            if (citys[i] == cityID)
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 是否有奖励可以领取
    /// </summary>
    /// <returns></returns>
    public bool HadRewardsToGet()
    {
        bool had = false;

        ConquerMessageVo msgVo = Ins.curConquerMessageVo;
        if (msgVo != null && msgVo.conquered)
        {
            RoleMessageVo roleVo = RoleData.Ins.GetCurRole();

            if (roleVo != null && roleVo.rcvOblast < msgVo.inning)
            {
                had = true;
            }
        }

        return had;
    }
}
