/*
 * Holds the state of the ranking being viewed and the paging arithmetic around it. A meta reply
 * gives the type, total size and own rank; UpdateVo on it builds a fresh RankVo on page 1 and
 * requests the first slice of at most ItemNum entries. UpdateVo on the page reply stores the list
 * and fires UpdateRanklistDelegate when the list belongs to the current page. The index helpers
 * turn curRankVo.curPageIndex into the inclusive start and end indexes that SendGetRankReq sends.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 排行总数据类型
/// </summary>
public class RankVo
{
    /// <summary>
    /// 排行榜类型
    /// </summary>
    public int type;
    /// <summary>
    /// 当前页签
    /// </summary>
    public int curPageIndex;
    /// <summary>
    /// 排行榜总长度
    /// </summary>
    public int rankSize;
    /// <summary>
    /// 我的排名
    /// </summary>
    public int myRank;
    /// <summary>
    /// 当前排行榜继续的数据
    /// </summary>
    public List<RankMessageVo> rankItemVoList;

    /// <summary>
    /// A new RankVo starts on page 1 unless told otherwise, with an empty entry list.
    /// </summary>
    public RankVo(int type, int rankSize, int myRank, int curPageIndex = 1)
    {
        this.type = type;
        this.curPageIndex = curPageIndex;
        this.rankSize = rankSize;
        this.myRank = myRank;
        if (rankItemVoList == null)
        {
            this.rankItemVoList = new List<RankMessageVo>();
        }
        else
        {
            this.rankItemVoList.Clear();
        }
    }

    public void UpdateInfo(int type, List<RankMessageVo> rankItemVoList)
    {
        // Replies of another type are logged and dropped, so a late reply for a previously viewed
        // ranking cannot replace the list.
        if (type == this.type)
        {
            this.rankItemVoList = rankItemVoList;
        }
        else
        {
            LogUtil.Log_chq("排行榜:同步下来的类型与当前排行榜类型不一致");
        }
    }
}

/// <summary>
/// 排行榜数据
/// </summary>
public class RankData : BaseData
{
    public static RankData Ins
    {
        get
        {
            return DataManager.Ins.GetBaseData<RankData>();
        }
    }

    public RankVo curRankVo;
    // 排行榜活动id
    public int rankActivityId = 0;
    /// <summary>
    /// Invoked by UpdateVo when a page reply for the current page arrives; RankActivityMediator
    /// subscribes its UpdateRankUI.
    /// </summary>
    public Action UpdateRanklistDelegate;
    /// <summary>
    /// Invoked with the type when meta arrives for MyRankType, MyMilitalyType, UnifyStateType or
    /// LevelRankType.
    /// </summary>
    public Action<int> UpdateActivityMyRankDelegate;

    /// <summary>
    /// 是否要拉取排行榜的详细信息，如果数据量大于ItemNum才有意义
    /// </summary>
    public bool isGetRankItemsData = true;
    /// <summary>
    /// 每页数据条数
    /// </summary>
    public readonly int ItemNum = 7;

    /// <summary>
    /// Clears both delegates, so subscribers must attach again after a reset.
    /// </summary>
    public override void Reset()
    {
        UpdateRanklistDelegate = null;
        curRankVo = null;
        isGetRankItemsData = true;
        UpdateActivityMyRankDelegate = null;
        rankActivityId = 0;
    }

    /// <summary>
    /// 请求获取指定类型的数据，为后面获取具体数据做准备
    /// </summary>
    /// <param name="type"></param>
    public void SendGetRankMetaReq(int type,int activityId=0)
    {
        GetRankMetaReqSendVo getRankMetaReqSendVo = new GetRankMetaReqSendVo();
        getRankMetaReqSendVo.type = type;
        getRankMetaReqSendVo.activityId = activityId;
        NetManager.Ins.SendSocket(getRankMetaReqSendVo);
    }

    /// <summary>
    /// 请求获取指定类型，指定区间的排行榜数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    public void SendGetRankReq(int type, int start, int end)
    {
        GetRankReqSendVo getRankReqSendVo = new GetRankReqSendVo();
        getRankReqSendVo.type = type;
        getRankReqSendVo.start = start;
        getRankReqSendVo.end = end;
        // The activity id always comes from rankActivityId, whereas the meta request takes it as
        // an argument.
        getRankReqSendVo.activityId = rankActivityId;
        NetManager.Ins.SendSocket(getRankReqSendVo);
    }

    public void UpdateVo(GetRankMetaRespMessageVo messageVo)
    {
        // Each meta reply replaces curRankVo, which resets the page to 1 and discards the previous
        // list.
        curRankVo = new RankVo(messageVo.type, messageVo.rankSize, messageVo.myRank);
        if (curRankVo.type == (int)RankTagType.MyRankType || curRankVo.type == (int)RankTagType.MyMilitalyType
            || curRankVo.type == (int)RankTagType.UnifyStateType || curRankVo.type == (int)RankTagType.LevelRankType)
        {
            if (UpdateActivityMyRankDelegate != null)
            {
                UpdateActivityMyRankDelegate(curRankVo.type);
            }
        }
        // When isGetRankItemsData is false, the page request is skipped for this one reply and the
        // flag is set back to true.
        if (isGetRankItemsData)
        {
            // The first page is requested with inclusive indexes: rankSize 20 asks for 0 to 6,
            // rankSize 5 for 0 to 4.
            if (messageVo.rankSize > ItemNum)
            {
                SendGetRankReq(messageVo.type, 0, ItemNum - 1);
            }
            else
            {
                if (messageVo.rankSize > 0)//有数据
                {
                    SendGetRankReq(messageVo.type, 0, messageVo.rankSize - 1);
                }
                else//没有数据
                {
                    // An empty ranking gets no page reply, so RankMediator and
                    // RankActivityMediator are refreshed directly.
                    curRankVo.rankItemVoList.Clear();
                    MediatorManager.Ins.GetBaseMediator<RankMediator>().UpdateRankUI();
                    MediatorManager.Ins.GetBaseMediator<RankActivityMediator>().UpdateRankUI();
                }
            }
        }
        else
        {
            isGetRankItemsData = true;
        }
    }

    public void UpdateVo(GetRankRespMessageVo messageVo)
    {
        if(messageVo==null||curRankVo==null)
        {
            return;
        }
        curRankVo.UpdateInfo(messageVo.type, messageVo.ranklist);
        if (messageVo.ranklist != null)
        {
            if (messageVo.ranklist.Count > 0)
            {
                // The list is already stored, but the refresh only fires for the current page: the
                // first entry's 0-based rank gives its page, e.g. rank 14 is page 14/7+1 = 3.
                if (curRankVo.curPageIndex == messageVo.ranklist[0].rank / ItemNum + 1)//同步最新数据时，信息符合当前页数
                {
                    if (UpdateRanklistDelegate != null)
                    {
                        UpdateRanklistDelegate();
                    }
                }
            }
            else
            {
                // An empty list refreshes only on page 1.
                if (curRankVo.curPageIndex == 1)
                {
                    if (UpdateRanklistDelegate != null)
                    {
                        UpdateRanklistDelegate();
                    }
                }
            }

        }
    }

    /// <summary>
    /// 获取最大页签
    /// </summary>
    /// <returns></returns>
    public int GetMaxPageIndex()
    {
        int maxPageIndex = 1;
        if(curRankVo!=null)
        {
            if(curRankVo.rankSize>0)
            {
                // E.g. rankSize 20 gives ceil(20/7) = 3 pages; an empty ranking still counts as
                // one page.
                maxPageIndex = (int)Math.Ceiling((float)curRankVo.rankSize / ItemNum);
            }
        }       
        return maxPageIndex;
    }

    /// <summary>
    /// 根据镀铬排行榜获取切换到可以看到自己排行榜到对应页数
    /// </summary>
    /// <returns></returns>
    public int GetPageIndexByMyRank()
    {
        int pageIndex = -1;
        if (curRankVo != null)
        {
            if (curRankVo.myRank != -1)
            {
                if (curRankVo.rankSize > 0)
                {
                    // The 0-based myRank becomes a 1-based place before dividing, e.g. myRank 6
                    // (place 7) is page 1 and myRank 7 is page 2; returns -1 when unranked or the
                    // ranking is empty.
                    pageIndex = (int)Math.Ceiling((float)(curRankVo.myRank + 1) / RankData.Ins.ItemNum);
                }
            }
        }     
        return pageIndex;
    }

    /// <summary>
    /// 根据页签获取数据开始索引
    /// </summary>
    /// <returns></returns>
    public int GetStartIndexByCurPageIndex()
    {
        int startIndex = 0;
        if(curRankVo!=null)
        {
            // E.g. page 3 starts at (3-1)*7 = 14.
            startIndex = (curRankVo.curPageIndex - 1) * RankData.Ins.ItemNum;
        }
        return startIndex;
    }

    /// <summary>
    /// 根据页签获取数据结束索引
    /// </summary>
    /// <returns></returns>
    public int GetEndIndexByCurPageIndex()
    {
        int startIndex = GetStartIndexByCurPageIndex();
        int pageMod = curRankVo.rankSize % ItemNum;
        int totalPage= GetMaxPageIndex();
        int endIndex = startIndex + ItemNum - 1;
        if(curRankVo!=null)
        {
            // A last page that is not full ends at its remainder, e.g. rankSize 20 gives pageMod 6
            // and page 3 ends at 14+6-1 = 19; full pages end at start+6.
            if((curRankVo.curPageIndex ==totalPage) && pageMod!=0)
            {
                endIndex = startIndex + pageMod - 1;
            }
            else
            {
                endIndex = startIndex + ItemNum - 1;
            }
        }       
        if(curRankVo!=null)
        {
            // Clamps the end to the last existing index; with rankSize 0 this gives -1.
            if (curRankVo.rankSize <= endIndex)
            {
                endIndex = curRankVo.rankSize - 1;
            }
        }        
        return endIndex;
    }
}
