/*
 * Stores the camp list and state from a reply and maps them to an AllianceState. curState is set
 * only on the first UpdateInfo call, while refreshNextState is recomputed on every call, so after
 * the first reply the two can differ.
 */
using System.Collections.Generic;


public class AllianceVo
{
    /// <summary>
    /// Cleared by the first UpdateInfo; the constructor's Init does not touch it.
    /// </summary>
    public bool isFirstSend = true;
    public List<int> allianceCamps;	// 势力站位
    public int state;

    public AllianceState curState;//当前状态
    public AllianceState refreshNextState;//刷新下一次状态


    public AllianceVo(int state, List<int> messageVo)
    {
        Init(state, messageVo);
    }

    public void Init(int state, List<int> messageVo)
    {
        this.state = state;
        allianceCamps = messageVo;
    }


    public void UpdateInfo(int state, List<int> messageVo)
    {
        Init(state, messageVo);

        //刷新下一个界面，保证数据最新
        refreshNextState = RefreshAllianceState();
        //如果是第一次打开，更新担当前势力
        if (isFirstSend)
        {
            curState = RefreshAllianceState();
            isFirstSend = false;
        }
        
    }


    /// <summary>
    /// 刷新联盟站位状态
    /// </summary>
    public AllianceState RefreshAllianceState()
    {
        // State 0 gives ThreeState; otherwise a two-entry list is read as an unordered pair, e.g.
        // [3,1] and [1,3] both give WeiWu, and any other count or pair falls back to ThreeState.
        AllianceState tempState = AllianceState.ThreeState;
        if (state == 0)//是否建立联盟
        {
            tempState = AllianceState.ThreeState;
        }
        else if (allianceCamps.Count == 2)
        {
            if (allianceCamps[0] == 1 && allianceCamps[1] == 2)
            {
                tempState = AllianceState.WeiShu;
            }
            else if (allianceCamps[0] == 2 && allianceCamps[1] == 1)
            {
                tempState = AllianceState.WeiShu;
            }
            else if (allianceCamps[0] == 1 && allianceCamps[1] == 3)
            {
                tempState = AllianceState.WeiWu;
            }
            else if (allianceCamps[0] == 3 && allianceCamps[1] == 1)
            {
                tempState = AllianceState.WeiWu;
            }
            else if (allianceCamps[0] == 2 && allianceCamps[1] == 3)
            {
                tempState = AllianceState.WuShu;
            }
            else if (allianceCamps[0] == 3 && allianceCamps[1] == 2)
            {
                tempState = AllianceState.WuShu;
            }
        }
        return tempState;
    }
}
