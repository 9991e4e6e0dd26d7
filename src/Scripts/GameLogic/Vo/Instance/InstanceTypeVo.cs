/*
 * Pairs an instance type's server info with its config row, looked up by the same id. CompareTo
 * orders entries by configVo.list, so sorting puts lower list values first.
 */
using System;

public class InstanceTypeVo : IComparable
{
    public int id;
    public DupInfoMessageVo messageVo;
    public InstanceTypeConfigVo configVo;


    public InstanceTypeVo(int id, DupInfoMessageVo dupInfoMessageVo)
    {
        this.id = id;
        messageVo = dupInfoMessageVo;
        configVo = ConfigManager.Ins.Get<InstanceTypeConfigVo>(id);
        Init();
    }

    private void Init()
    {
        
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateInfo()
    {
        Init(); //刷新数据
    }

    /// <summary>
    /// A null argument throws NotImplementedException, and any object that is not an InstanceTypeVo
    /// fails the cast. Equal list values compare as 0, so sorting does not order them further.
    /// </summary>
    public int CompareTo(object obj)
    {
        if (obj == null)
        {
            throw new NotImplementedException();
        }
        InstanceTypeVo b = (InstanceTypeVo)obj;
        if (configVo.list > b.configVo.list)
        {
            return 1;
        }
        else if (configVo.list < b.configVo.list)
        {
            return -1;
        }
        return 0;
    }
}
