/// <summary>
/// Holds one activity config row; require passes four per-language requirement strings to
/// GetStrByType, and Init does no work after loading.
/// </summary>
public class ActivityConfigVo:BaseConfigVo
{

    public string requirec;
    public string requiree;
    public string requirek;
    public string requireTw;
    public string icon;
    public int openlevel;
    public int number;
    public int active;
    public string click;
    public int sort;
    public string details;

    public string require
    {
        get
        {
            return GetStrByType(requirec, requiree, requirek, requireTw);
        }
    }

    public override void Init()
    {

    }
}
