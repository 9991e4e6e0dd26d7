/// <summary>
/// Config for a performer action's animation, timings and effect. Init converts the integer bind
/// point into the EBindPoint enum.
/// </summary>
public class ActionConfigVo : BaseConfigVo
{
    public string anim;
    public float handTime;
    public float breakTime;
    public float fadeTime;
    public float totalTime;
    public string effectPath;
    public int effectBindPoint;
    public EBindPoint eBindPoint;

    public override void Init()
    {
        this.eBindPoint = (EBindPoint)this.effectBindPoint;
    }
}
