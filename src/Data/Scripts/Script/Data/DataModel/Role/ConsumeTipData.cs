using System.Collections.Generic;

/// <summary>
/// 重复弹出数据
/// </summary>
public class ConsumeTipVo
{

}


/// <summary>
/// 重复弹出数据
/// </summary>
public class ConsumeTipData : BaseData
{
    /// <summary>
    /// Maps a consume tip id to its tip data; keys are unique, so there is one entry per id.
    /// </summary>
    private Dictionary<int, ConsumeTipVo> dicConsumeTipId_Vo = new Dictionary<int, ConsumeTipVo>();

    /// <summary>
    /// 设置弹出状态
    /// </summary>
    /// <param name="consumeTipId"></param>
    /// <param name="value"></param>
    public void SetTipState(int consumeTipId, bool value)
    {
       
    }
}
