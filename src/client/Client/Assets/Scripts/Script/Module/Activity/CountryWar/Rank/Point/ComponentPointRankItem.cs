/*
 * Row of the point ranking list whose index is the negated 0-based rank. SetIndex, called as rows
 * scroll, asks RankData for the next block of five ranks when the row crosses a block boundary.
 * UpdateItem fills the row from the matching entry in CountryWarData.curPointRankList.
 */
using UnityEngine;

public class ComponentPointRankItem : BaseComponentView
{
    public CSprite sp_rank_num;
    public CLabel lbl_rank_num;
    public CLabel lbl_name;
    public CSprite sp_country;
    public CLabel lbl_country;
    public CLabel lbl_point;
    public CLabel lbl_reward_count;

    public int curIndex = 0;
    /// <summary>
    /// Previous index, used to tell the scroll direction; it is not updated for indexes above -8.
    /// </summary>
    private int lastIndex = 0;

    private int curType = 0;

    protected override void GetCom()
    {
        sp_rank_num = panel.GetCom<CSprite>("(Sprite)sp_rank_num");
        lbl_rank_num = panel.GetCom<CLabel>("(Label)lbl_rank_num");
        lbl_name = panel.GetCom<CLabel>("(Label)lbl_name");
        sp_country = panel.GetCom<CSprite>("(Sprite)sp_country");
        lbl_country = panel.GetCom<CLabel>("(Label)lbl_country");
        lbl_point = panel.GetCom<CLabel>("(Label)lbl_point");
        lbl_reward_count = panel.GetCom<CLabel>("(Label)lbl_reward_count");

    }

    /// <summary>
    /// 排行榜更新协议
    /// </summary>
    /// <param name="index"></param>
    public void SetIndex(int index)
    {
        curIndex = index;
        // Indexes above -8, that is ranks 0 to 7, return before any request.
        if(index > -8)//1到3名显示在头部区域
        {
            return;
        }
        int startRank = 0;

        curType = MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().GetPointRankReqType();

        if (index < lastIndex)
        {
            // Boundaries are ranks 8, 13, 18 and so on. Moving to a lower index at index -13 asks
            // for ranks 18 to 22.
            if((-index-8) % 5 ==0)
            {
                startRank = -index + 5;
                RankData.Ins.SendGetRankReq(curType, startRank, startRank + 4);
            }
        }
        else if(index > lastIndex)
        {
            // Moving back up at index -18 asks for ranks 9 to 13, while index -8 asks for ranks 0
            // to 3.
            if((-index - 8) % 5 == 0)
            {
                startRank = -index - 5;
                if (-index <= 10)
                {
                    RankData.Ins.SendGetRankReq(curType, 0, startRank);
                }
                else
                {
                    RankData.Ins.SendGetRankReq(curType, startRank - 4, startRank);
                }
            }
        }
        lastIndex = index;
    }

    public void UpdateItem()
    {
        RankMessageVo messageVo = null;
        for (int i = 0; i < CountryWarData.Ins.curPointRankList.Count; i++)
        {
            // Matches on rank + curIndex == 0, so curIndex -12 picks rank 12. With no match the
            // row keeps its old contents.
            if (CountryWarData.Ins.curPointRankList[i].rank + curIndex == 0)
            {
                messageVo = CountryWarData.Ins.curPointRankList[i];
                break;
            }
        }
        if(messageVo == null)
        {
            return;
        }
        if (messageVo.rank < 3)
        {
            sp_rank_num.SetActive(true);
            lbl_rank_num.SetActive(false);
            sp_rank_num.SetSpriteName(CountryWarMgr.Ins.GetRankSprName(messageVo.rank));
        }
        else
        {
            sp_rank_num.SetActive(false);
            lbl_rank_num.SetActive(true);
            lbl_rank_num.Text = (messageVo.rank + 1).ToString();
        }
        
        lbl_name.Text = messageVo.name;
        lbl_name.SetColor(CountryWarMgr.Ins.GetRankColor(messageVo.rank));
        bool isToday = MediatorManager.Ins.GetBaseMediator<CountryWarMediator>().IsPointRankTodayChecked();
        if (isToday)
        {
            lbl_point.Text = messageVo.contrywarDayIntegral.ToString();
        }
        else
        {
            lbl_point.Text = messageVo.contrywarTotalIntegral.ToString();
        }

        // Reward count uses type 1 for the today view and 2 for the total view, matching the
        // points shown.
        int type = isToday ? 1 : 2;
        lbl_reward_count.Text = CountryWarMgr.Ins.GetRewardsCountByRank(type, messageVo.rank).ToString();
        CountryWarMgr.Ins.SetCountryFlag(messageVo.camp, sp_country, lbl_country, 1);
    }
}
