/// <summary>
/// 功能描述：问卷调查答案
/// </summary>
public class AnswerItemVo
{
    public int questionID;
    public int index;
    public bool isInput;
    public string str;
    public bool isSelect;

    public AnswerItemVo()
    {
    }
    
    /// <summary>
    /// Init overwrites all five fields. The view builds a new instance for each UpdateUI call
    /// rather than reusing one.
    /// </summary>
    public void Init(int questionID, int index, bool isInput, string str, bool isSelect)
    {
        this.questionID = questionID;
        this.index = index;
        this.isInput = isInput;
        this.str = str;
        this.isSelect = isSelect;
    }
}
