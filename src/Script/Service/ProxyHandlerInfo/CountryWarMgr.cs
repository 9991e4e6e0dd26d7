/*
 * Tracks whether the country war is running and maps camp, town, rank and alliance data to sprite
 * names, localized text and colors for the war screens. One shared instance holds the end time.
 * OnCountryWarStart stores the end time first, then plays the start or end effect and refreshes
 * the menu button and CountryWarMediator. Those refreshes, and the mediator's per-frame countdown,
 * read IsCountryOpen and countryWarEndTime, so they see the new state. Town HP changes are
 * forwarded to the mediator only while it is open, and other helpers fill the CSprite and CLabel
 * widgets they are given.
 */
using System.Collections.Generic;
using UnityEngine;

public class CountryWarMgr {
    /// <summary>
    /// Shared instance used by the mediator and other callers; it is created once when the class is
    /// first touched.
    /// </summary>
    public static readonly CountryWarMgr Ins = new CountryWarMgr();
    /// <summary>
    /// Measured on the Time.realtimeSinceStartup clock, not wall time. It starts at 0, which
    /// IsCountryOpen treats as not open.
    /// </summary>
    public float countryWarEndTime = 0f;        //国战结束时间

    //=================国战开启时间==================
    /// <summary>
    /// 设置国战结束时间
    /// </summary>
    /// <param name="leftTime"></param>
    public void SetCountryWarEndTime(int leftTime)
    {
        // leftTime is in seconds from now. For example, at realtimeSinceStartup 100.5 and leftTime
        // 3600 the end time is 3700.5. A leftTime of 0 or less gives an end time at or before now,
        // so the war reads as closed.
        countryWarEndTime = Time.realtimeSinceStartup + leftTime;
    }

    public bool IsCountryOpen()
    {
        // Both checks are needed. The first keeps the initial 0 value reading as closed, and the
        // second turns the flag off once the clock passes the end time, with no explicit stop
        // call.
        return countryWarEndTime > 0 && Time.realtimeSinceStartup < countryWarEndTime;
    }

    //========================国战开启/结束========================
    public void OnCountryWarStart(int remaingTime)
    {
        // The end time is set before the UI refreshes below because OnCountryWarOpenOrEnd reaches
        // IsCountryOpen through OnSelectOrder. If this order is swapped, the panel shows the old
        // open state.
        SetCountryWarEndTime(remaingTime);
        LogUtil.Log_sl("国战剩余时间：" + remaingTime);
        // The same message signals both start and end. A remaining time of 0 or less plays the end
        // effect, and a positive time plays the start effect.
        if (remaingTime <= 0)
        {//活动结束
            MediatorManager.Ins.GetBaseMediator<FullScreenEffectMediator>().PlayEffect("guozhanjieshu");
        }
        else
        {//活动开始
            MediatorManager.Ins.GetBaseMediator<FullScreenEffectMediator>().PlayEffect("guozhankaishi");
        }
            
        // Both mediators are refreshed after the effect is started. CountryWarMediator returns
        // early if its window is not open.
        MediatorManager.Ins.GetBaseMediator<MenuMediator>().RefreshBtnCountryWar();
        MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().OnCountryWarOpenOrEnd(remaingTime);
    }
    //=================国战阵营==================
    /// <summary>
    /// 设置国家信息
    /// </summary>
    /// <param name="country"></param>
    /// <param name="sp_country"></param>
    /// <param name="lbl_country"></param>
    /// <param name="uiType">1圆角方，2城中头像，3城中详细页</param>
    public void SetCountryFlag(int country, CSprite sp_country, CLabel lbl_country, float uiType)
    {
        SetCountryFlag(country, sp_country, lbl_country, (int)uiType);
    }

    public void SetCountryFlag(int country, CSprite sp_country, CLabel lbl_country, int uiType)
    {
        string spStr = string.Empty;
        // The country text id is offset from 154, so country 1 gives 155, the same id
        // GetCountryName uses for camp 1. Only uiType 1 builds a sprite name, and for the other
        // values the sprite gets an empty name.
        string countryStr = Language.GetTextByLanguageId(154 + country);
        switch (uiType)
        {
            case  1:
                spStr = "icon_ph_000" + country + "_01";
                break;
            case 2:
                break;
            case 3:
                break;
        }
        sp_country.SetSpriteName(spStr);
        lbl_country.Text = countryStr;
    }

    /// <summary>
    /// 获取阵营名称
    /// </summary>
    /// <param name="country"></param>
    /// <returns></returns>
    public string GetCountryName (int country)
    {
        if (country == 1)
            return Language.GetTextByLanguageId(155);
        else if (country == 2)
            return Language.GetTextByLanguageId(156);
        else if (country == 3)
            return Language.GetTextByLanguageId(157);
        // Any camp other than 1, 2 or 3, including 0, gives an empty string rather than a fallback
        // name.
        return string.Empty;
    }

    /// <summary>
    /// 获取攻城战地方单位devil_04-06,阴影：pic_sj_0002/3/4_0x    数据同步后才调用
    /// </summary>
    /// <param name="msgVo"></param>
    /// <returns></returns>
    public string GetTownSpriteName(TownMessageVo msgVo)
    {
        string spriteName = string.Empty;
        // The sprite name is built from the town type (2, 3 or 4) and the owning camp (1, 2 or 3).
        // For example, towntap 3 with camp 2 gives "pic_sj_0003_02". Any other towntap or camp
        // returns an empty string.
        if (msgVo.towntap == 2)
        {//地方重镇
            if (msgVo.camp == 1)
            {
                spriteName = "pic_sj_0002_01";
            }
            else if (msgVo.camp == 2)
            {
                spriteName = "pic_sj_0002_02";
            }
            else if (msgVo.camp == 3)
            {
                spriteName = "pic_sj_0002_03";
            }
        }
        else if (msgVo.towntap == 3)
        {//军事要塞
            if (msgVo.camp == 1)
            {
                spriteName = "pic_sj_0003_01";
            }
            else if (msgVo.camp == 2)
            {
                spriteName = "pic_sj_0003_02";
            }
            else if (msgVo.camp == 3)
            {
                spriteName = "pic_sj_0003_03";
            }
        }
        else if (msgVo.towntap == 4)
        {//府库
            if (msgVo.camp == 1)
            {
                spriteName = "pic_sj_0004_01";
            }
            else if (msgVo.camp == 2)
            {
                spriteName = "pic_sj_0004_02";
            }
            else if (msgVo.camp == 3)
            {
                spriteName = "pic_sj_0004_03";
            }
        }
        return spriteName;
    }

    public string GetCampName(int camp)
    {
        string campStr = string.Empty;
        // With no current alliance data, the result is an empty string, even for a valid camp.
        AllianceVo alVo = AllianceData.Ins.curAlliance_Vo;
        if (alVo != null)
        {
            if (alVo.state != 0)
            {//已结盟
                // A formed alliance is read from the first two entries of allianceCamps, so the
                // array must hold at least two camps whenever state is non-zero.
                int country1 = alVo.allianceCamps[0];
                int country2 = alVo.allianceCamps[1];
                if (camp == country1 || camp == country2)
                {//我方阵营
                    // A camp that belongs to the alliance is shown as the joint name of both
                    // allied countries (text 272). Any other camp gets the single-camp format
                    // (text 273).
                    campStr = Language.GetTextByLanguageId(272, GetCountryName(country1), GetCountryName(country2));
                }
                else
                {
                    campStr = Language.GetTextByLanguageId(273, GetCountryName(camp));
                }
            }
            else
            {
                campStr = Language.GetTextByLanguageId(273, GetCountryName(camp));
            }
        }
        return campStr;
    }

    //=====================城能量柱值更新==================
    /// <summary>
    /// 城血量发生改变
    /// </summary>
    /// <param name="cityID"></param>
    public void OnTownHpUpdate(int cityID)
    {
        // Forwarded only while the war window is open. UpdateOrderItemHp then also requires the
        // order tab to be checked.
        if(MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().IsOpen)
        {
            MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().UpdateOrderItemHp(cityID);
        }
    }

    /// <summary>
    /// 设置阵营背景图片和世界名
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="sp_camp"></param>
    /// <param name="lbl_camp"></param>
    /// <param name="isSetFlag">是否是国旗界面</param>
    public void SetCampBgAndWorld(int camp, CSprite sp_camp, CLabel lbl_camp, bool isSetFlag)
    {
        string campBgStr = string.Empty;
        string worldStr = string.Empty;
        string colorTopStr = string.Empty;
        string colorBottom = string.Empty;
        // Each camp picks one of two backgrounds by isSetFlag, plus a name and a top and bottom
        // label gradient. Any other camp value falls to the neutral branch, which uses
        // ui_gz0009_01 whatever isSetFlag is.
        if (camp == 1)
        {
            if (isSetFlag)
                campBgStr = "ui_gz0009_04";
            else
                campBgStr = "ui_gz0001_02";
            worldStr = Language.GetTextByLanguageId(155);
            colorTopStr = "fff2dd";
            colorBottom = "89fff5";
        }
        else if (camp == 2)
        {
            if (isSetFlag)
                campBgStr = "ui_gz0009_02";
            else
                campBgStr = "ui_gz0001_01";
            worldStr = Language.GetTextByLanguageId(156);
            colorTopStr = "ffffff";
            colorBottom = "a06d32";
        }
        else if (camp == 3)
        {
            if (isSetFlag)
                campBgStr = "ui_gz0009_03";
            else
                campBgStr = "ui_gz0001_03";
            worldStr = Language.GetTextByLanguageId(157);
            colorTopStr = "ffffff";
            colorBottom = "72cd0a";
        }
        else
        {
            campBgStr = "ui_gz0009_01";
            worldStr = Language.GetTextByLanguageId(274);
            colorTopStr = "ffffff";
            colorBottom = "f59d2b";
        }
        sp_camp.SetSpriteName(campBgStr);
        lbl_camp.Text = worldStr;
        // The hex strings go through Const.GetColor and are applied to the label's top and bottom
        // gradient ends.
        lbl_camp.uiLabel.gradientTop = Const.GetColor(colorTopStr);
        lbl_camp.uiLabel.gradientBottom = Const.GetColor(colorBottom);
    }

    /// <summary>
    /// 获取排行奖杯ICON
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetRankSprName(int index)
    {
        string iconName = string.Empty;
        // The index is 0-based, so only the top three ranks get a trophy word sprite. Any other
        // index returns an empty string.
        switch (index)
        {
            case 0:
                iconName = "word_ph_0001_01";
                break;
            case 1:
                iconName = "word_ph_0002_01";
                break;
            case 2:
                iconName = "word_ph_0003_01";
                break;
        }
        return iconName;
    }

    /// <summary>
    /// 根据排名获取奖励个数
    /// </summary>
    /// <param name="type">1今日，2活动周期</param>
    /// <param name="rank"></param>
    /// <returns></returns>
    public int GetRewardsCountByRank(int type, int rank)
    {
        // A negative rank, such as one for an entry not on the board, earns no reward.
        if (rank < 0)
        {
            return 0;
        }
        // Converts the 0-based index to a 1-based rank, so it can be compared with the gear
        // thresholds.
        rank++;

        int rankRewards = 0;
        if(type == 1)
        {
            // The gears are lower rank bounds in ascending order, and the loop keeps the reward of
            // the last gear the rank reaches. For example, with gears {1,4,11}, counts {30,20,10}
            // and index 5, the rank is 6: it passes 1 and 4 and stops at 11, giving 20. The break
            // only works if the gears are ascending. An unknown type, or a rank below the first
            // gear, returns 0.
            for (int i = 0; i < CountryWarData.Ins.pointRankGearsToday.Length; i++)
            {
                if ( rank >= CountryWarData.Ins.pointRankGearsToday[i])
                {
                    rankRewards = CountryWarData.Ins.pointRankNumToday[i];
                }
                else
                {
                    break;
                }
            }
        }
        else if(type == 2)
        {
            for (int i = 0; i < CountryWarData.Ins.pointRankGearsTotal.Length; i++)
            {
                if (rank >= CountryWarData.Ins.pointRankGearsTotal[i])
                {
                    rankRewards = CountryWarData.Ins.pointRankNumTotal[i];
                }
                else
                {
                    break;
                }
            }
        }
        return rankRewards;
    }
    
    //========================战斗相关========================
    /// <summary>
    /// 是否攻打国战地图
    /// </summary>
    public bool IsAtkOnCountryWar()
    {
        RoleMessageVo roleVo = RoleData.Ins.GetCurRole();
        if (roleVo == null)
        {
            return false;
        }
        // The town is looked up by the current battle scene id. With no role, town or town
        // message, the result is false (defending).
        TownVo townVo = WorldData.Ins.GetTown(BattleMgr.Ins.curSceneId);
        if (townVo != null && townVo.messageVo != null)
        {
            int rolecamp = roleVo.camp;
            AllianceVo alVo = AllianceData.Ins.curAlliance_Vo;
            if (alVo != null)
            {
                if (alVo.state != 0)
                {//已同盟
                    int leaguecamp = alVo.allianceCamps[0];
                    int proposercamp = alVo.allianceCamps[1];
                    // In an allied state, a town held by either allied camp counts as attack only
                    // when the role's camp is that town's atkCamp. For a town held by an outside
                    // camp, any role not of the owner's camp is attacking.
                    if (townVo.messageVo.camp == leaguecamp || townVo.messageVo.camp == proposercamp)
                    {//城池所属阵营为同盟阵营,角色阵营与城池攻击阵营一致为进攻，不一致则为防守
                        if (rolecamp == townVo.messageVo.atkCamp)
                            return true;
                        else
                            return false;
                    }
                    else
                    {//城池所属阵营不是同盟阵营，玩家阵营与城池所属阵营一致为防守，不一致则为攻击
                        if (rolecamp == townVo.messageVo.camp)
                            return false;
                        else
                            return true;
                    }
                }
                else
                {//未同盟,角色阵营与城池攻击阵营一致为进攻，不一致则为防守
                    // Without an alliance, attacking means the role's camp is the town's atkCamp.
                    if (rolecamp == townVo.messageVo.atkCamp)
                        return true;
                    else
                        return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shared field overwritten on every GetRankColor call; only its value at return time matters.
    /// </summary>
    string colorStr = string.Empty;
    /// <summary>
    /// 获取排行榜颜色
    /// </summary>
    /// <param name="_index">下标</param>
    public Color GetRankColor(int _index)
    {
        if (_index == 0)
        {
            colorStr = "E1DB79";//金色  
        }
        else if (_index == 1)
        {
            colorStr = "5966A3";//银色
        }
        else if (_index == 2)
        {
            colorStr = "8D685A";//铜色
        }
        else
        {
            colorStr = "DCDCD2";//白色
        }
        return Const.GetColor(colorStr);
    }

    public void ShowRewards(List<ShowItemMessageVo> itemList)
    {
        // An empty list returns at once. Otherwise each item opens its own tip popup with the same
        // fixed duration and offsets.
        if (itemList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            MediatorManager.Ins.OpenTipItemMediator(itemList[i].itemId, itemList[i].itemNum, 3f, 0.5f, 0f, -200f);
        }
    }
}
