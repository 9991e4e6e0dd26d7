/// <summary>
/// Missile config row: Init converts the raw integer nav type and bind points into their enums, and
/// life starts at 5 unless assigned.
/// </summary>
public class MissileConfigVo : BaseConfigVo
{
    public int naveType;
    public int startBindPoint;
    public int targetBindPoint;
    public float startSpeed;
    public float acceleration;
    public string effectFly;
    public string effectBlast;
    public float effectBlastTime;
    public string se_blast;
    public float handTime;

	public float life = 5;

	public EMissileNavType eMissileNavType;
    public EBindPoint eStartBindPoint;    
    public EBindPoint eTargetBindPoint;    

    public override void Init()
    {
        eMissileNavType = (EMissileNavType)naveType;
        eStartBindPoint = (EBindPoint)startBindPoint;
        eTargetBindPoint = (EBindPoint)targetBindPoint;        
    }
}
