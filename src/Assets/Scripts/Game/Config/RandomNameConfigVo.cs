/// <summary>
/// 随机名字 (改名卡): 每行一个姓、一个男名、一个女名, "0" 表示该格没有
/// </summary>
public class RandomNameConfigVo : BaseConfigVo
{
    public string firstname = "0";
    public string male = "0";
    public string female = "0";
}
