/// <summary>
/// Config row for a recruit entry. Field meanings follow the inline comments; the code here reads
/// none of them.
/// </summary>
public class RecruitConfigVo : BaseConfigVo
{
	public int way;//缴纳道具类型
	public int probability;//概率
	public string item;//道具组
	public int type;
	public int number;//人数
	public int openlevel;//开放等级

    /// <summary>
    /// Nothing is derived after loading, so the body stays empty.
    /// </summary>
    public override void Init()
    {

    }
}
