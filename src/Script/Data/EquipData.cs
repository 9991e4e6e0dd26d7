/*
 * Keeps the client-side store of the player's equipment, keyed by the server's long id, plus the
 * helpers the equipment screens use around it. UpdateEquip merges an incoming EquipMessageVo into
 * an existing EquipVo or creates a new one. It then refreshes the configuration links through
 * EquipVo.UpdateInfo and calls updateEquipDelegate with the id so listeners can redraw. Read
 * helpers return one equipment or a sorted copy of the list, build localized type and army-type
 * text, pick a suit row and compare fight scores. The red-point checks combine team slots with
 * per-equipment EquipVo checks. The Send methods build a request object and pass it to NetManager.
 */
using System.Collections.Generic;

public class EquipData : BaseData
{
    /// <summary>
    /// Every owned equipment, by unique id. Entries are added or refreshed only through UpdateEquip
    /// and are emptied by Reset.
    /// </summary>
    private Dictionary<long, EquipVo> dicEquipId_Vo = new Dictionary<long, EquipVo>();

    /// <summary>
    /// Called with the id at the end of every UpdateEquip that receives a non-null message. Reset
    /// sets it to null, so subscribers must register again after a reset.
    /// </summary>
    public System.Action<long> updateEquipDelegate;

    public EquipData()
    {
    }

    public static EquipData Ins
    {
        get
        {
            // Looked up through DataManager on each access; nothing is cached here.
            return DataManager.Ins.GetBaseData<EquipData>();
        }
    }

    public override void Reset()
    {
        // Drops all equipment and the listener, so nothing from before the reset is kept.
        dicEquipId_Vo.Clear();
        updateEquipDelegate = null;
    }

    #region 刷新武将装备信息
    //刷新武将装备信息
    public void UpdateEquip(List<EquipMessageVo> equipList)
    {
        // Each message goes through the single-item overload, so the delegate fires once per
        // equipment and isNew is set to false for each one.
        foreach (EquipMessageVo equipMessageVo in equipList)
        {
            UpdateEquip(equipMessageVo);
        }
    }
    #endregion

    #region 刷新装备信息
    //刷新装备信息
    public EquipVo UpdateEquip(EquipMessageVo equipMessageVo, bool isNew = false)
    {
        // A null message changes nothing, fires no delegate and returns null.
        if (equipMessageVo == null)
        {
            return null;
        }

        long id = equipMessageVo.id;
        // An existing entry keeps its EquipVo object, so references held elsewhere stay valid. Its
        // message is merged through UpdateData, or assigned if the entry had none.
        if (dicEquipId_Vo.ContainsKey(id))
        {
            if (dicEquipId_Vo[id].messageVo != null)
            {
                dicEquipId_Vo[id].messageVo.UpdateData(equipMessageVo);
            }
            else
            {
                dicEquipId_Vo[id].messageVo = equipMessageVo;
            }
        }
        else
        {
            EquipVo equipVo = new EquipVo(id, equipMessageVo);
            dicEquipId_Vo.Add(id, equipVo);
        }

        // UpdateInfo must run after the merge, since it looks up the config, level and reinforce
        // rows from the message's equipid, level and strengthenLevel.
        dicEquipId_Vo[id].UpdateInfo();
        // isNew is overwritten on every update, so a later plain update, which defaults to false,
        // clears a flag set earlier.
        dicEquipId_Vo[id].isNew = isNew;
        // The listener runs only after the data and config links are fully refreshed.
        if (updateEquipDelegate != null)
        {
            updateEquipDelegate(id);
        }

        return dicEquipId_Vo[id];
    }
    #endregion

    #region 获取装备
    //获取装备
    public EquipVo GetEquip(long id)
    {
        // Returns null for an unknown id.
        if (dicEquipId_Vo.ContainsKey(id))
        {
            return dicEquipId_Vo[id];
        }

        return null;
    }
    #endregion

    #region 获取装备列表
    //获取装备列表
    public List<EquipVo> GetEquipList()
    {
        // Builds a fresh list on each call, so callers may reorder or change it without touching
        // the store. The order comes from SortUtil.Sort.
        List<EquipVo> equipList = new List<EquipVo>();
        foreach (EquipVo equipVo in dicEquipId_Vo.Values)
        {
            equipList.Add(equipVo);
        }
        SortUtil.Sort(equipList);
        return equipList;
    }
    #endregion

    #region 设置装备星级
    //设置装备星级
    public void SetStar(CSprite[] starArr, CGrid grid, int starCount)
    {
        // Shows the first starCount sprites and hides the rest. For example, starCount 3 with five
        // sprites shows indices 0 to 2. A count above the array length shows all of them, and zero
        // or less hides all of them.
        for (int i = 0; i < starArr.Length; i++)
        {
            if (i < starCount)
            {
                starArr[i].SetActive(true);
            }
            else
            {
                starArr[i].SetActive(false);
            }
        }

        // Runs once, after every sprite has been toggled, so the grid lays out the new set of
        // active stars.
        grid.Reposition();
    }
    #endregion

    #region 获取装备类型文本
    //获取装备类型文本
    public string GetTypeDesc(EquipConfigVo configVo)
    {
        if (configVo != null)
        {
            // kuijia, shipin and zuoqi each map straight to one text id. Other types fall through
            // to string.Empty.
            switch (configVo.eEquipType)
            {
                case EEquipType.kuijia:
                    return Language.GetTextByLanguageId(474);
                case EEquipType.shipin:
                    return Language.GetTextByLanguageId(475);
                case EEquipType.zuoqi:
                    return Language.GetTextByLanguageId(476);
                case EEquipType.wuqi:
                    // For wuqi, more than one army type gives a shared text, and exactly one army
                    // type maps to a text per type. An empty list or an unmatched type breaks out
                    // and returns string.Empty.
                    if (configVo.eArmyTypeList.Count > 1)
                    {
                        return Language.GetTextByLanguageId(477);
                    }
                    else if (configVo.eArmyTypeList.Count > 0)
                    {
                        switch (configVo.eArmyTypeList[0])
                        {
                            case EArmyType.qibing:
                                return Language.GetTextByLanguageId(478);
                            case EArmyType.bubing:
                                return Language.GetTextByLanguageId(479);
                            case EArmyType.gongbing:
                                return Language.GetTextByLanguageId(480);
                            case EArmyType.che:
                                return Language.GetTextByLanguageId(481);
                            case EArmyType.teshu:
                                return Language.GetTextByLanguageId(482);
                        }
                    }
                    break;
            }
        }

        // Reached for a null config, an unlisted type, or a wuqi without a matching army type.
        return string.Empty;
    }
    #endregion

    #region 获取兵种适应文本
    //获取兵种适应文本
    public string GetArmyTypeDesc(EquipConfigVo configVo)
    {
        if (configVo != null)
        {
            // This is the same selection as the wuqi branch of GetTypeDesc, but it uses other text
            // ids and applies to every equipment type.
            if (configVo.eArmyTypeList.Count > 1)
            {
                return Language.GetTextByLanguageId(483);
            }
            else if (configVo.eArmyTypeList.Count > 0)
            {
                switch (configVo.eArmyTypeList[0])
                {
                    case EArmyType.qibing:
                        return Language.GetTextByLanguageId(149);
                    case EArmyType.bubing:
                        return Language.GetTextByLanguageId(150);
                    case EArmyType.gongbing:
                        return Language.GetTextByLanguageId(151);
                    case EArmyType.che:
                        return Language.GetTextByLanguageId(152);
                    case EArmyType.teshu:
                        return Language.GetTextByLanguageId(484);
                }
            }
        }

        return string.Empty;
    }
    #endregion

    #region 获取装备套装
    //获取装备套装
    public EquipSuitConfigVo GetEquipSuit(int quality, int starLevel)
    {
        EquipSuitConfigVo equipSuitConfigVo = null;
        List<EquipSuitConfigVo> equipSuitConfigVoList = ConfigManager.Ins.GetList<EquipSuitConfigVo>();
        foreach (EquipSuitConfigVo equipSuitConfigVoItem in equipSuitConfigVoList)
        {
            // The loop keeps overwriting on each match, so the result is the last row in list
            // order with method 1 whose quality and star_level do not exceed the inputs. For
            // example, rows (q1,s1), (q2,s1), (q2,s3) with quality 2 and star 2 return (q2,s1).
            // Returns null when no row matches.
            if (equipSuitConfigVoItem.method == 1 && equipSuitConfigVoItem.quality <= quality && equipSuitConfigVoItem.star_level <= starLevel)
            {
                equipSuitConfigVo = equipSuitConfigVoItem;
            }
        }

        return equipSuitConfigVo;
    }
    #endregion

    #region 是否有更强的装备
    //是否有更强的装备
    public bool HasPowerfulEquip(EEquipType eEquipType, EArmyType eArmyType, EquipVo curEquipVo)
    {
        bool result = false;

        // Works on the sorted copy. Only equipment of the requested type, whose army types include
        // eArmyType, and whose generalsType is 0 is considered.
        List<EquipVo> equipVoList = EquipData.Ins.GetEquipList();
        foreach (EquipVo equipVo in equipVoList)
        {
            if (equipVo.configVo.eEquipType == eEquipType &&
                equipVo.configVo.eArmyTypeList.Contains(eArmyType) &&
                equipVo.messageVo.generalsType == 0)
            {
                // With no current equipment, any candidate is enough. Otherwise, the first
                // candidate with a strictly higher fight score ends the search with true.
                if (curEquipVo != null)
                {
                    if (GetEquipFight(equipVo.messageVo) > GetEquipFight(curEquipVo.messageVo))
                    {
                        result = true;
                        break;
                    }
                }
                else
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }
    #endregion

    #region 获取装备战力
    //获取装备战力
    private float GetEquipFight(EquipMessageVo equipMessageVo)
    {
        if (equipMessageVo == null)
        {
            return 0;
        }

        // Score is (atk + def + hp / 15) times EquipScoreCoefficient. For example, atk 100, def
        // 50, hp 300 and coefficient 1 give 170. A null message scores 0.
        return (equipMessageVo.atk + equipMessageVo.def + equipMessageVo.hp / 15f) * Singleton<CurConfigManager>.Ins.EquipScoreCoefficient;
    }
    #endregion

    #region 获取装备不同品质最高强化等级
    //获取装备不同品质最高强化等级
    public int GetRareReinforceLimit(ERare eRare)
    {
        // Any rarity not listed below leaves the limit at 0.
        int maxReinforceLevel = 0;

        switch (eRare)
        {
            case ERare.bai:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare1ReinforceLimit;
                break;
            case ERare.lv:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare2ReinforceLimit;
                break;
            case ERare.lan:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare3ReinforceLimit;
                break;
            case ERare.zi:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare4ReinforceLimit;
                break;
            case ERare.cheng:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare5ReinforceLimit;
                break;
            case ERare.hong:
                maxReinforceLevel = Singleton<CurConfigManager>.Ins.Rare6ReinforceLimit;
                break;
        }

        return maxReinforceLevel;
    }
    #endregion

    #region 获取装备不同品质最高强化等级文本
    //获取装备不同品质最高强化等级文本
    public string GetRareReinforceLimitDesc(ERare eRare)
    {
        string result = string.Empty;
        string str = string.Empty;

        // bai through cheng format text 485 around a rarity-specific text coloured through Const.
        // hong uses text 491 on its own. Any other value leaves str empty.
        switch (eRare)
        {
            case ERare.bai:
                str = Language.GetTextByLanguageId(485, Const.GetColorString(Language.GetTextByLanguageId(486), Const.GetRareColorStr(ERare.lv)));
                break;
            case ERare.lv:
                str = Language.GetTextByLanguageId(485, Const.GetColorString(Language.GetTextByLanguageId(487), Const.GetRareColorStr(ERare.lv)));
                break;
            case ERare.lan:
                str = Language.GetTextByLanguageId(485, Const.GetColorString(Language.GetTextByLanguageId(488), Const.GetRareColorStr(ERare.lv)));
                break;
            case ERare.zi:
                str = Language.GetTextByLanguageId(485, Const.GetColorString(Language.GetTextByLanguageId(489), Const.GetRareColorStr(ERare.lv)));
                break;
            case ERare.cheng:
                str = Language.GetTextByLanguageId(485, Const.GetColorString(Language.GetTextByLanguageId(490), Const.GetRareColorStr(ERare.lv)));
                break;
            case ERare.hong:
                str = Language.GetTextByLanguageId(491);
                break;
        }

        // Every result, empty or not, is wrapped by GetColorString with the fixed "bebeb7"
        // argument.
        result = Const.GetColorString(str, "bebeb7");

        return result;
    }
    #endregion

    #region 是否显示可锻造红点
    //是否显示可锻造红点
    public bool HasCreateRedPoint()
    {
        // Returns true as soon as any team general with loaded data has an equipArr entry of 0 or
        // less. Generals with missing data are skipped.
        int[] generalTypeList = GeneralData.Ins.GetTeam();
        foreach (int generalType in generalTypeList)
        {
            GeneralVo generalVo = GeneralData.Ins.GetGeneral(generalType);
            if (generalVo != null && generalVo.messageVo != null)
            {
                foreach (long equipId in generalVo.messageVo.equipArr)
                {
                    if (equipId <= 0)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    #endregion

    #region 是否显示可强化红点
    //是否显示可强化红点
    public bool HasReinforceRedPoint()
    {
        // Returns true if any stored EquipVo reports a reinforce point. An empty store gives
        // false.
        foreach (EquipVo equipVo in dicEquipId_Vo.Values)
        {
            if (equipVo.HasReinforceRedPoint())
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 是否显示可升星红点
    //是否显示可升星红点
    public bool HasStarUpRedPoint()
    {
        // Returns true if any stored EquipVo reports a star-up point. An empty store gives false.
        foreach (EquipVo equipVo in dicEquipId_Vo.Values)
        {
            if (equipVo.HasStarUpRedPoint())
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 是否显示锻造红点
    //是否显示锻造红点
    public bool HasRedPoint()
    {
        // Checks run in this order and short-circuit, so later checks are skipped once one returns
        // true.
        return (HasCreateRedPoint() || HasReinforceRedPoint() || HasStarUpRedPoint());
    }
    #endregion

    #region 是否有装备装备
    //是否有装备装备
    public bool IsHadEquipCanDress(int generalType, EEquipType eEquipType)
    {
        // Logs and returns false when the general is unknown.
        GeneralVo generalVo = GeneralData.Ins.GetGeneral(generalType);
        if (generalVo == null)
        {
            LogUtil.Log_sl("找不到武将数据");
            return false;
        }

        List<EquipVo> equipVoList = Ins.GetEquipList();
        foreach (EquipVo equipVo in equipVoList)
        {
            // Matches equipment of the slot type that is not on this general and whose army types
            // include the general's army type. Equipment worn by other generals also matches.
            if (equipVo.configVo.eEquipType == eEquipType &&
                equipVo.messageVo.generalsType != generalType &&
                equipVo.configVo.eArmyTypeList.Contains(generalVo.configVo.eArmyType))
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region 发送装备锻造协议
    //发送装备锻造协议
    public void SendEquipForge(int equipsId)
    {
        // Only the forge id is sent; the store is not changed here.
        EquipForgeSendVo equipLevelUpReqVo = new EquipForgeSendVo();
        equipLevelUpReqVo.equipsId = equipsId;
        NetManager.Ins.SendSocket(equipLevelUpReqVo);
    }
    #endregion

    #region 发送装备强化协议
    //发送装备强化协议
    public void SendEquipLevelUpReq(long id, int type)
    {
        // type is passed to the request as given.
        EquipLevelUpSendVo equipLevelUpSendVo = new EquipLevelUpSendVo();
        equipLevelUpSendVo.id = id;
        equipLevelUpSendVo.type = type;
        NetManager.Ins.SendSocket(equipLevelUpSendVo);
    }
    #endregion

    #region 发送装备升星协议
    //发送装备升星协议
    public void SendEquipStarUp(long id)
    {
        // The store is changed only when the reply reaches UpdateEquip.
        EquipStarUpSendVo equipStarUpSendVo = new EquipStarUpSendVo();
        equipStarUpSendVo.id = id;
        NetManager.Ins.SendSocket(equipStarUpSendVo);
    }
    #endregion
}
