/*
 * Tracks one salary entry per office id, plus which id is current. Init seeds an entry in state
 * NoGet for each id from 1 up to the number of SalaryConfigVo rows. Server messages then go
 * through UpdateFiefSalary. It marks the incoming id as Get or HasGet, puts the previous current
 * id back to NoGet, and calls the delegates with each changed id so views can redraw those rows.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One salary entry: its id, its claim state, and the SalaryConfigVo looked up by that id when the
/// entry is built.
/// </summary>
public class FiefSalaryVo
{
    public int id;
    public SalaryType state;

    //Config
    public SalaryConfigVo configVo;

    public FiefSalaryVo(int id, SalaryType type)
    {
        this.id = id;
        state = type;

        configVo = ConfigManager.Ins.Get<SalaryConfigVo>(id);
    }

    public void UpdateInfo()
    {
    }
}

public class FiefSalaryData : BaseData
{
    /// <summary>
    /// Office id of the entry last reported by the server. 0 means none yet.
    /// </summary>
    public int curSalaryId;

    public Action<int> updateFiefSalaryDelegate;
    public Action<bool> updateRedPointDelegate;

    /// <summary>
    /// Keyed by office id. Entries are only added here, and only Reset removes them.
    /// </summary>
    private Dictionary<int, FiefSalaryVo> dicFiefSalaryVos = new Dictionary<int, FiefSalaryVo>();

    public static FiefSalaryData Ins
    {
        get { return DataManager.Ins.GetBaseData<FiefSalaryData>(); }
    }

    public override void Reset()
    {
        dicFiefSalaryVos.Clear();

        curSalaryId = 0;
        updateFiefSalaryDelegate = null;
        updateRedPointDelegate = null;
    }

    public override void Init()
    {
        base.Init();

        InitData();
    }

    public void SendReceiveSalaryRewardReq()
    {
        ReceiveSalaryRewardReqSendVo sendVo = new ReceiveSalaryRewardReqSendVo();
        NetManager.Ins.SendSocket(sendVo);
    }

    /// <summary>
    /// Ids are taken as position plus one, not read from the rows, so three rows give entries 1, 2
    /// and 3. Ids that already exist are skipped, so a second call adds nothing.
    /// </summary>
    public void InitData()
    {
        List<SalaryConfigVo> configVolist = ConfigManager.Ins.GetList<SalaryConfigVo>();

        for (int i = 0; i < configVolist.Count; i++)
        {
            int tempId = i + 1;
            if (!dicFiefSalaryVos.ContainsKey(tempId))
            {
                FiefSalaryVo task = new FiefSalaryVo(tempId, SalaryType.NoGet);
                dicFiefSalaryVos.Add(tempId, task);
            }
        }
    }

    public FiefSalaryVo UpdateFiefSalary(FiefSalaryMessageVo messageVo)
    {
        if (messageVo == null)
        {
            return null;
        }

        int tempId = messageVo.office;

        List<SalaryConfigVo> configVolist = ConfigManager.Ins.GetList<SalaryConfigVo>();
        // An office above the number of config rows takes the early path. The previous current
        // entry goes back to NoGet, both ids are reported, and curSalaryId becomes that office
        // without any entry being created. For example, with 10 rows, office 11 returns null.
        if (configVolist != null && messageVo.office > configVolist.Count)
        {
            if (curSalaryId != 0)
            {
                //之前的俸禄修改为No
                if (dicFiefSalaryVos.ContainsKey(curSalaryId))
                {
                    dicFiefSalaryVos[curSalaryId].state = SalaryType.NoGet;
                    if (updateFiefSalaryDelegate != null)
                    {
                        updateFiefSalaryDelegate(curSalaryId);
                    }
                }
                if (updateFiefSalaryDelegate != null)
                {
                    updateFiefSalaryDelegate(tempId);
                }
            }
            curSalaryId = messageVo.office;

            //领取全部
            return null;
        }
        // Passes true while the salary is still unreceived.
        if (updateRedPointDelegate != null)
        {
            updateRedPointDelegate(!messageVo.received);
        }

        // A known id changes its state in place. An unknown id gets a new entry with the matching
        // state.
        if (dicFiefSalaryVos.ContainsKey(tempId))
        {
            if (messageVo.received)
            {
                dicFiefSalaryVos[tempId].state = SalaryType.HasGet;
            }
            else
            {
                dicFiefSalaryVos[tempId].state = SalaryType.Get;
            }
        }
        else
        {
            if (messageVo.received)
            {
                FiefSalaryVo fiefSalaryVo = new FiefSalaryVo(tempId, SalaryType.HasGet);
                dicFiefSalaryVos.Add(tempId, fiefSalaryVo);
            }
            else
            {
                FiefSalaryVo fiefSalaryVo = new FiefSalaryVo(tempId, SalaryType.Get);
                dicFiefSalaryVos.Add(tempId, fiefSalaryVo);
            }

        }
        dicFiefSalaryVos[tempId].UpdateInfo();

        // If the id matches the current id, it is reported once. If there is no current id yet,
        // the new id is reported. Otherwise the old id is set to NoGet and reported first, then
        // the new id. For example, with current 2 and office 3, entry 2 becomes NoGet and the
        // delegate gets 2, then 3.
        if (tempId == curSalaryId)
        {
            if (updateFiefSalaryDelegate != null)
            {
                updateFiefSalaryDelegate(tempId);
            }
        }
        else
        {
            if (curSalaryId == 0)
            {
                if (updateFiefSalaryDelegate != null)
                {
                    updateFiefSalaryDelegate(tempId);
                }
            }
            else
            {
                //之前的俸禄修改为No
                if (dicFiefSalaryVos.ContainsKey(curSalaryId))
                {
                    dicFiefSalaryVos[curSalaryId].state = SalaryType.NoGet;
                    if (updateFiefSalaryDelegate != null)
                    {
                        updateFiefSalaryDelegate(curSalaryId);
                    }
                }
                else
                {
                    LogUtil.Log_chq("昨日俸禄的id出错：" + curSalaryId);
                }
                if (updateFiefSalaryDelegate != null)
                {
                    updateFiefSalaryDelegate(tempId);
                }
            }
        }

        // Set last so the comparisons above still see the previous current id.
        curSalaryId = tempId;
        return dicFiefSalaryVos[tempId];
    }

    /// <summary>
    /// Logs and returns null when the id has no entry.
    /// </summary>
    public FiefSalaryVo GetFiefSalaryVo(int id)
    {
        if (dicFiefSalaryVos.ContainsKey(id))
        {
            return dicFiefSalaryVos[id];
        }
        else
        {
            LogUtil.Log_sl("GetFiefSalary Error : " + id);
            return null;
        }
    }
}
