/// <summary>
/// One building technology config row whose id is type*100+level. name and effect choose among four
/// language strings via GetStrByType; value1 and value2 are raw strings parsed by
/// BuildingTechnologyData, and cost_point above 0 marks a military technology.
/// </summary>
public class BuildingTechnologyConfigVo : BuildingSubConfigVo {

    public string namec;
    public string namee;
    public string namek;
    public string nameTw;
    public int type;
    public string effectc;
    public string effecte;
    public string effectk;
    public string effectTw;
    public string value1;
    public string value2;
    public string icon;
    public int cost_point;

    public string name{
        get
        {
            return GetStrByType(namec, namee, namek, nameTw);
        }
    }
    public string effect{
        get
        {
            return GetStrByType(effectc, effecte, effectk, effectTw);
        }
    }

    public override void Init()
    {

    }
}
