/// <summary>
/// Pairs a grain-print id and its server message with the config row looked up by that id. The
/// constructor leaves configVo null, so UpdateInfo has to run first; if no row exists, it logs an
/// error and leaves configVo unchanged. GetLevel falls back to 0 without a config, while IsMaxCount
/// and IsMaxLevel read configVo without a null check and need UpdateInfo to have found a row.
/// HasGrainPrintRedPoint is true only when a next id exists, the held count reaches expend and the
/// current role's coin reaches coinExpend.
/// </summary>
public class GrainPrintingVo
{
    public int id;
    public GrainPrintingMessageVo messageVo;
    public GrainPrintingConfigVo configVo;

    public GrainPrintingVo (int _id,GrainPrintingMessageVo _messageVo)
    {
        this.id = _id;
        this.messageVo = _messageVo;
    }

    public void UpdateInfo()
    {
        GrainPrintingConfigVo vo = ConfigManager.Ins.Get<GrainPrintingConfigVo>(id);
        if(vo != null)
        {
            this.configVo = vo;
        }
        else
        {
            LogUtil.LogError_sys("GrainPrintingVo Init GrainPrintingConfigVo 未找到：id = " + id,false);
        }
    }
    
    public int GetLevel()
    {
        if(this.configVo != null)
        {
            return this.configVo.wenyinlevel;
        }
        return 0;
    }
    public bool IsMaxCount()
    {
        if (this.messageVo != null)
        {
            return messageVo.grainPrintingCount >= this.configVo.maxquantity;
        }
        return false;

    }

    public bool IsMaxLevel()
    {
        return configVo.nextid == 0;
    }

    public bool HasGrainPrintRedPoint()
    {
        RoleMessageVo roleMessageVo = RoleData.Ins.GetCurRole();
        if(this.configVo == null || this.messageVo == null || roleMessageVo == null)
        {
            return false;
        }
        if(this.configVo.nextid == 0)
        {
            return false;
        }
        return (this.messageVo.grainPrintingCount >= this.configVo.expend) && (roleMessageVo.coin >= this.configVo.coinExpend);

    }
}
