/*
 * Keeps the recruit slot views in one list and passes per-frame updates, state changes and texture
 * unloads on to each of them. Slot contents come from RecruitData. Each general record carries two
 * slot indexes: indexArr[0] is used when the tavern tab is active and indexArr[1] otherwise, with
 * -1 meaning no slot on that tab. Placing a general writes a RecruitItemInfoMessageVo with item
 * type 2 into the view at that index and redraws it as complete. Other methods read the views back
 * to collect general types, check the first filled slot, merge slot states into one state, or turn
 * a clicked button into its slot index.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 招募视图管理类
/// </summary>
public class RecruitManager : Singleton<RecruitManager>
{
    /// <summary>
    /// Slot views in display order. A view's position in the list is its slot index, which the
    /// index lookups, the tip layout and the advanced-recruit click handler all depend on. The
    /// readonly keyword fixes only the list reference, not its contents.
    /// </summary>
    public readonly List<ComponentRecruitView> recruitViewList = new List<ComponentRecruitView>();

    /// <summary>
    /// Scratch position reused by ShowInvestAddTips and overwritten on every call.
    /// </summary>
    private Vector2 tipPos = new Vector2();

    /// <summary> 招募状态结束 </summary>
    public void SetComplete()
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            recruitViewList[i].UpdateInfo(ERecruitViewState.complete);
        }
    }

    /// <summary>
    /// Releases each view's texture through its textureHandle. The views themselves stay in the
    /// list.
    /// </summary>
    public void UnLoadViewTexture()
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            recruitViewList[i].textureHandle.UnLoadTexture();
        }
    }

    public void StateUpdate(float deltaTime)
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            recruitViewList[i].StateUpdate(deltaTime);
        }
    }

    public void GeneralSayUpdate(float deltaTime)
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            recruitViewList[i].GeneralSayUpdate(deltaTime);
        }
    }

    /// <summary>
    /// Moves a single general into place after its data changes, using the index for the active
    /// tab. Nothing happens if RecruitData has no record for the leader or the index is -1. Any
    /// slot the general held before is not cleared here.
    /// </summary>
    public void UpdateRecruitGeneralInfo(int leaderId, bool isTavernActive)
    {
        RecruitGeneralInfoMessageVo recruit = RecruitData.Ins.GetRecruitGeneralInfo(leaderId);
        if (recruit != null)
        {
            // For example, indexArr {3, -1} puts the general in slot 3 while the tavern tab is
            // active and skips it on the other tab.
            int runeIndex = isTavernActive ? recruit.indexArr[0]: recruit.indexArr[1];
            if (runeIndex != -1)
            {
                ComponentRecruitView view = recruitViewList[runeIndex];
                view.recruitItemInfo = new RecruitItemInfoMessageVo(runeIndex, 2, recruit.leaderId);
                view.UpdateInfo(ERecruitViewState.complete);
            }
        }
    }

    /// <summary>
    /// Only the first view that shows this general (type 2 with a matching itemId) is emptied and
    /// redrawn; the loop stops there.
    /// </summary>
    public void DeleteRecruitGeneralInfo(int leaderId)
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            ComponentRecruitView view = recruitViewList[i];
            if (view.recruitItemInfo != null && view.recruitItemInfo.itemType == 2 && view.recruitItemInfo.itemId == leaderId)
            {
                view.recruitItemInfo = null;
                view.UpdateInfo(ERecruitViewState.complete);
                break;
            }
        }
    }

    /// <summary> 刷新所有的武将招募（切换选项卡后重新摆放招募武将位置） </summary>
    public void RefreshRecruitView(bool isTavernActive)
    {
        // If the pub is not built, nothing is cleared or placed, so views keep their previous
        // contents.
        if (!BuildingData.Ins.IsPubBuilt())
        {
            return;
        }
        // 清除所有招募信息
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            ComponentRecruitView view = recruitViewList[i];
            view.recruitItemInfo = null;
            view.UpdateInfo(ERecruitViewState.complete);
        }
        // Clearing runs first, so generals missing from the data, or with -1 on this tab, leave
        // their slots empty. Records come in dictionary order, so if two share an index, the later
        // one wins.
        List<RecruitGeneralInfoMessageVo> tempList = RecruitData.Ins.GetRecruitGeneralInfoList();
        for (int i = 0; i < tempList.Count; i++)
        {
            RecruitGeneralInfoMessageVo recruit = tempList[i];
            int runeIndex = isTavernActive ? recruit.indexArr[0] : recruit.indexArr[1];
            if (runeIndex != -1)
            {
                ComponentRecruitView view = recruitViewList[runeIndex];
                view.recruitItemInfo = new RecruitItemInfoMessageVo(runeIndex, 2, recruit.leaderId);
                view.UpdateInfo(ERecruitViewState.complete);
            }
        }
    }

    /// <summary> 获取处于招募状态的武将类型列表 </summary>
    public List<int> GetRecruitingGeneralTypeList()
    {
        List<int> generalTypeList = new List<int>();
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            ComponentRecruitView view = recruitViewList[i];
            if (view.recruitItemInfo != null && view.recruitItemInfo.itemType == 2)
            {
                // The general type is itemId / 100; for example, 1203 becomes 12. Contains keeps
                // each type once, in the order of the first slot that holds it.
                int generalType = view.recruitItemInfo.itemId / 100;
                if (!generalTypeList.Contains(generalType))
                {
                    generalTypeList.Add(generalType);
                }
            }
        }
        return generalTypeList;
    }
    
    public void ShowInvestAddTips(ComponentRecruitView view, RecruitGeneralInfoMessageVo recruitGeneralInfo, int index, float sliderValue)
    {
        if (view == null || recruitGeneralInfo == null)
        {
            return;
        }
        // Remaining coin is costCoin minus the part of needCoin the slider covers. For example,
        // costCoin 5000, needCoin 4000 and slider 0.25 give 5000 - 1000 = 4000.
        int newCoin = recruitGeneralInfo.costCoin - (int)(recruitGeneralInfo.needCoin * sliderValue);
        string newCoinStr = newCoin.ToString();
        // Rounds down to hundreds by replacing the last two characters: 4037 becomes "4000".
        // Strings of two characters or fewer, such as "95" or "-5", show "0".
        newCoinStr = newCoinStr.Length > 2 ? newCoinStr.Substring(0, newCoinStr.Length - 2) + "00" : "0";

        // Tips follow a grid five slots wide. The column index % 5 sets x = -496 + column * 176,
        // so index 7 gives column 2 and x = -144. Indexes above 4 use the lower row, y = -208; the
        // others use y = 59.
        tipPos.x = -496 + (index % 5) * 176;
        tipPos.y = index > 4 ? -208 : 59;
        MediatorManager.Ins.OpenTipsMediator(Language.GetTextByLanguageId(281, newCoinStr), tipPos);
    }

    /// <summary> 获取下一个处于开始状态(待招募)武将招募槽位 </summary>
    public ComponentRecruitView GetNextStartView(bool isTavernChecked)
    {
        // Returns the first view in list order whose state is start, or null if there is none.
        List<ComponentRecruitView> tempList = recruitViewList;
        for (int i = 0; i < tempList.Count; i++)
        {
            ComponentRecruitView view = tempList[i];
            if (view.eRecruitViewState == ERecruitViewState.start)
            {
                return view;
            }
        }
        return null;
    }

    /// <summary>
    /// Merges slot states into one mediator state. The first acquire or appear found in list order
    /// is written out at once. Otherwise the result becomes complete only if every view is
    /// complete; an empty list also counts as complete. Any other mix leaves the incoming ref value
    /// unchanged.
    /// </summary>
    public void StateUpdate(bool isTavernChecked, ref ERecruitViewState eRecruitMediatorState)
    {
        List<ComponentRecruitView> tempList = recruitViewList;
        bool isAllComplete = true;
        for (int i = 0; i < tempList.Count; i++)
        {
            ERecruitViewState viewState = tempList[i].eRecruitViewState;
            if (viewState == ERecruitViewState.acquire)
            {
                eRecruitMediatorState = ERecruitViewState.acquire;
                return;
            }
            else if (viewState == ERecruitViewState.appear)
            {
                eRecruitMediatorState = ERecruitViewState.appear;
                return;
            }
            else if (viewState != ERecruitViewState.complete)
            {
                isAllComplete = false;
            }
        }
        if (isAllComplete)
        {
            eRecruitMediatorState = ERecruitViewState.complete;
        }
    }

    /// <summary> 刷新橙将卡槽状态 </summary>
    public void RefreshAdvancedRecruit(bool isTavernActive)
    {
        // Runs only when a role exists and its level has reached the orange-general unlock level;
        // otherwise no button is touched. The first view without a general (null info or a type
        // other than 2) shows its advanced button only when the tavern tab is active. Every later
        // view has its button hidden.
        if (RoleData.Ins.GetCurRole() != null)
        {
            if (RoleData.Ins.GetCurRole().level >= Singleton<CurConfigManager>.Ins.OrangeGeneralOpenLevel)
            {
                bool isFirst = false;
                for (int i = 0; i < recruitViewList.Count; i++)
                {
                    ComponentRecruitView view = recruitViewList[i];
                    if (!isFirst)
                    {
                        if (view.recruitItemInfo == null || view.recruitItemInfo.itemType != 2)
                        {
                            // isFirst is still false here, so the expression equals
                            // isTavernActive.
                            view.btn_advanced_recruit.SetActive(isFirst ^ true && isTavernActive);
                            isFirst = true;
                            continue;
                        }
                    }
                    if (!isTavernActive)
                    {
                        view.btn_advanced_recruit.SetActive(false);
                    }
                    else
                    {
                        view.btn_advanced_recruit.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the box of the first view that holds a general and unchecks every view before it.
    /// Views after it keep their state. If no view holds a general, all boxes end up unchecked.
    /// </summary>
    public void FindFirstGeneral()
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            ComponentRecruitView view = recruitViewList[i];
            if (view.recruitItemInfo != null && view.recruitItemInfo.itemType == 2)
            {
                view.cb_recruit.IsChecked = true;
                break;
            }
            else
            {
                view.cb_recruit.IsChecked = false;
            }
        }
    }

    /// <summary> 获取高级招募武将的提示 </summary>
    public string GetOpenGeneralTips()
    {
        // 橙紫蓝绿
        int curLevel = RoleData.Ins.GetCurRole().level;
        // The tiers are tested from the highest unlock level down, which assumes green < blue <
        // purple < orange < red. The first tier reached chooses the next tier's unlock level and
        // its coloured name. For example, a level between purple and orange gives
        // OrangeGeneralOpenLevel and text 277.
        int nextLevel = 0;
        string tipStr = string.Empty;
        if (curLevel >= Singleton<CurConfigManager>.Ins.RedGeneralOpenLevel)
        {
            // At or above the red level there is no next tier, so the first ';' segment is
            // returned without formatting.
            return Singleton<CurConfigManager>.Ins.RecruitExplain.Split(';')[0];
        }
        else if (curLevel >= Singleton<CurConfigManager>.Ins.OrangeGeneralOpenLevel)
        {
            nextLevel = Singleton<CurConfigManager>.Ins.RedGeneralOpenLevel;
            tipStr = Const.GetColorString(Language.GetTextByLanguageId(276), "dd3030");
        }
        else if (curLevel >= Singleton<CurConfigManager>.Ins.PurpleGeneralOpenLevel)
        {
            nextLevel = Singleton<CurConfigManager>.Ins.OrangeGeneralOpenLevel;
            tipStr = Const.GetColorString(Language.GetTextByLanguageId(277), "fdc500");
        }
        else if (curLevel >= Singleton<CurConfigManager>.Ins.BlueGeneralOpenLevel)
        {
            nextLevel = Singleton<CurConfigManager>.Ins.PurpleGeneralOpenLevel;
            tipStr = Const.GetColorString(Language.GetTextByLanguageId(278), "BC00F2FF");
        }
        else if (curLevel >= Singleton<CurConfigManager>.Ins.GreenGeneralOpenLevel)
        {
            nextLevel = Singleton<CurConfigManager>.Ins.BlueGeneralOpenLevel;
            tipStr = Const.GetColorString(Language.GetTextByLanguageId(279), "5EA2FFFF");
        }
        else
        {
            nextLevel = Singleton<CurConfigManager>.Ins.GreenGeneralOpenLevel;
            tipStr = Const.GetColorString(Language.GetTextByLanguageId(280), "2af00f");
        }
        // Format runs on the whole config string before Split, so {0} is the next unlock level and
        // {1} the coloured tier name; only the text before the first ';' is returned.
        return string.Format(Singleton<CurConfigManager>.Ins.RecruitExplain, nextLevel, tipStr).Split(';')[0];
    }
    #region 按钮点击事件

    public void AdvancedRecruitBtnClick(CButton source)
    {
        for (int i = 0; i < recruitViewList.Count; i++)
        {
            ComponentRecruitView view = recruitViewList[i];
            // Buttons are compared by reference. The matching list position is the slot index
            // passed to the mediator, and nothing opens if no view owns the button.
            if (source == view.btn_advanced_recruit)
            {
                MediatorManager.Ins.GetBaseMediator<RecruitAdvancedMediator>().Show(i);
                break;
            }
        }
    }
    
    public void RenownBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<RecruitRenownMediator>().ShowRenown();
    }

    public void HandbookBtnClick(CButton source)
    {
        MediatorManager.Ins.GetBaseMediator<HandbookMediator>().Open();
    }

    #endregion

    public string ShowBanquetTimes()
    {
        RecruitRenownInfoMessageVo recruit = RecruitData.Ins.GetRecruitRenownInfo();
        if (recruit != null)
        {
            // Remaining times are the configured maximum minus goldRecruitCount. For example, max
            // 5 and count 2 give "3/5", with the count in the green text colour. A remainder of
            // zero or less is shown in the red text colour. With no renown info the method returns
            // an empty string.
            int maxTimes = (int)Singleton<CurConfigManager>.Ins.GetCurConfigValue(1820);
            int remainTimes = maxTimes - recruit.goldRecruitCount;
            Color color = remainTimes <= 0 ? Const.redTextColor : Const.greenTextColor;
            return Const.GetColorString(remainTimes.ToString(), color) + Const.GetColorString("/" + maxTimes, "bebeb7");
        }
        return string.Empty;
    }

    /// <summary> 显示招募到的的武将</summary>
    public void ShowRecruitInfo(ref List<RecruitItemInfoMessageVo> recruitInfoList)
    {
        // Each result goes into the view at its own index; indexes outside the list are ignored.
        // New items enter the start state that GetNextStartView looks for; others enter appear,
        // which StateUpdate reports first.
        List<ComponentRecruitView> tempViewList = recruitViewList;
        for (int i = 0; i < recruitInfoList.Count; i++)
        {
            RecruitItemInfoMessageVo recruitInfo = recruitInfoList[i];
            int index = recruitInfo.index;
            if (index >= 0 && index < tempViewList.Count)
            {
                ComponentRecruitView view = tempViewList[index];
                view.recruitItemInfo = recruitInfo;
                if (recruitInfo.isNew == true)
                {
                    view.UpdateInfo(ERecruitViewState.start);
                }
                else
                {
                    view.UpdateInfo(ERecruitViewState.appear);
                }
            }
        }
    }
}
